/*
 * Applies a pack for the player at Game.PackedPlayerPosition. The PackPlayer coroutine, started
 * from Enter, calls PlayerContainer.PackPlayer, sets the seat's PlayerType to 1, clears its cards,
 * deactivates its DisabledState component and plays the pack animation. For a MyPlayerController
 * seat it also hides the pack, chaal and amount controls and shows the game limits. After one
 * frame it sends the pack-turn event, but only for a valid user.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class PackState : BaseGameState
    {
        public PackState() : base()
        {
        }

        public override void Enter()
        {
            base.Enter();
            VLog.d("PackState", "Enter");
            StartCoroutine(PackPlayer());
        }

        public override void Exit()
        {
            base.Exit();
            VLog.d("PackState", "Exit");
        }

        public IEnumerator PackPlayer()
        {
            // With a position of -1 the seat changes are skipped, but the pack-turn event is still
            // sent.
            int PackPlayerPosition = Game.PackedPlayerPosition;

            if (PackPlayerPosition != -1)
            {
                PlayerController Player = PlayerContainer.Get(PackPlayerPosition);
                PlayerContainer.PackPlayer(PackPlayerPosition);

                if(Player != null)
                {
                    Player.PlayerType = 1;
                    Player.ResetCardImages();
                    Player.GetComponent<DisabledState>().DeActiveState();
                    // Only a MyPlayerController seat also gets the table-level control changes.
                    if(Player is MyPlayerController)
                    {
                        Player.HideSeeCardsButton();
                        Player.HideSeeCardsobject();
                        Player.ShowPackObject();
                        Player.StartPackCardAnimation();

                        TableController.HidePackButton();
                        TableController.HideChaalAmountView();
                        TableController.HideChaalButton();
                        TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                    }
                    else
                    {
                        Player.HideSeeCardsobject();
                        Player.ShowPackObject();
                        Player.StartPackCardAnimation();
                    }
                }
            }
            // Waits one frame before the pack-turn event is sent.
            yield return null;

            if (PlayerContainer.isValidUser())
            {
                Controller.SendPackTurnEvent();
            }
        }
    }
}
