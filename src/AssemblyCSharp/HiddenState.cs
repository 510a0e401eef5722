/*
 * Puts the table into an idle waiting view. Enter resets the player container, table controller
 * and game, hides every in-round panel, and returns each available seat to a hidden, disabled
 * state. Only the local player is then shown, filled with the stored profile data, under a "Please
 * Wait..." message. Exit hides just those two visible pieces, the message and the local player.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class HiddenState : BaseGameState
    {
        public HiddenState() : base()
        {
        }

        public override void Enter()
        {
            base.Enter();

            VLog.d("HiddenState", "Enter");

            PlayerContainer.Reset();
            TableController.Reset();

            Game.Reset();
            TableController.HideNextGameMessage();
            TableController.HideFooterView();
            TableController.HideHukumCard();
            TableController.HideChatViews();

            TableController.HideSideShowFrom();
            TableController.HideSideShowTo();
            TableController.HideHammerView();

            TableController.ResetCheckboxs();

            TableController.PotPanel.Reset();
            TableController.PotPanel.HidePot();

            TableController.HideAnimPot();
            TableController.HideNextGameGuestMessage();

            TableController.ShowGameMode();
            TableController.HideRings();

            // On a private table the invite code is taken from the room name only when the name
            // has exactly one underscore. For example "room_4821" splits into two parts and gives
            // "4821", while "a_b_c" gives three parts and leaves the code unchanged.
            if (GameType == GameType.PRIVATE_TABLE)
            {
                TableController.ShowInvitePannel();

                string Name = GameController.Instance.RoomName;
                if(!string.IsNullOrEmpty(Name))
                {
                    string[] parts = Name.Split(new char[]{'_'});
                    if(parts.Length == 2)
                    {
                        TableController.SetInviteCode(parts[1]);
                    }
                }
            }
            else
            {
                TableController.HideInvitePannel();
            }

            // Every available seat is reset, including the local one, which is shown again after
            // the loop.
            foreach (PlayerController Player in AvailablePlayers)
            {
                // PlayerType 0 here matches the value PackState replaces with 1 when a player
                // packs.
                Player.PlayerType = 0;
                Player.GetComponent<DisabledState>().ActiveState();
                Player.IsBot = false;

                Player.HideChaalAmountView();
                Player.ResetCardImages();
                Player.StopAnimation();
                Player.ResetCardAnimator();
                Player.Hide();
                Player.ResetPlayerImage();
                Player.HideHammer();
                Player.HideWinnerTextImage();
                // ChaalType 0 and PreviousChaal -1 are what MyTurn's stake calculation reads as
                // blind with no earlier stake of its own.
                Player.ChaalType = 0;
                Player.PreviousChaal = -1;
                Player.HideCardsPanel();
                Player.HideShowView();
                Player.SetDealer(false);
                Player.HideState();
                Player.HideWaveView();
                Player.HideWinnerWheal();
                Player.HideStarAnim();
            }

            // The loop above hid the local player as well, so it is shown and refreshed from
            // PlayerConfig afterwards.
            PlayerController MyPlayer = PlayerContainer.GetMePlayer();
            PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
            MyPlayer.Show();
            MyPlayer.SetData(PlayerData);
            TableController.ShowNextGameMessage();
            TableController.SetWaitMessage("Please Wait...");
        }

        /// <summary>
        /// Lets other code replace the wait text while this state is active.
        /// </summary>
        public void SetWaitMessage(string message)
        {
            TableController.SetWaitMessage(message);
        }

        public override void Exit()
        {
            base.Exit();

            VLog.d("HiddenState", "Exit");

            TableController.HideNextGameMessage();
            PlayerController MyPlayer = PlayerContainer.GetMePlayer();
            MyPlayer.Hide();
        }
    }
}
