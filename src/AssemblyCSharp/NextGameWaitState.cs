/*
 * Shows the screen between games. Enter clears the table and game, hides the round's panels and
 * resets every seat, but players that PlayerContainer counts as occupants stay visible. A
 * five-second countdown updates the wait message once per second and then calls StartNextGame,
 * which sends the game-complete event only for a valid user. Players who join during the wait are
 * added as guests with their profile data. Exit hides the message and every seat, occupants
 * included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class NextGameWaitState : BaseGameState
    {
        public NextGameWaitState() : base()
        {
        }

        public override void Enter()
        {
            base.Enter();
            TableController.ShowNextGameMessage();

            TableController.SetWaitMessage("Next game start shortly, Please wait...");

            TableController.Reset();

            Game.Reset();

            TableController.HideFooterView();

            TableController.HideChatViews();

            TableController.HideSideShowFrom();
            TableController.HideHukumCard();
            TableController.HideSideShowTo();

            TableController.ResetCheckboxs();

            TableController.HideHammerView();

            TableController.PotPanel.Reset();
            TableController.PotPanel.HidePot();

            TableController.HideAnimPot();
            TableController.HideNextGameGuestMessage();

            TableController.HideRings();

            // Uses the same invite rule as HiddenState: only a room name with exactly one
            // underscore sets the code, taken from the part after it.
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

            foreach (PlayerController Player in AvailablePlayers)
            {
                Player.PlayerType = 0;
                Player.IsBot = false;
                Player.GetComponent<DisabledState>().ActiveState();

                Player.ResetCardImages();

                Player.HideWinnerTextImage();
                Player.HideChaalAmountView();
                Player.StopAnimation();

                Player.ResetCardAnimator();
                // Occupied seats keep their image and stay shown for the next game, while empty
                // seats are cleared and hidden.
                if (PlayerContainer.IsOccupant(Player))
                {

                }
                else
                {
                    Player.ResetPlayerImage();
                    Player.Hide();
                }

                Player.HideHammer();
                // These are the values MyTurn's stake calculation reads as blind with no earlier
                // stake.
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

            // The countdown runs as a coroutine, so Enter returns at once.
            float NextGameStartTime = 5.0f;
            StartCoroutine(NextGameWaitTime(NextGameStartTime));
        }

        /// <summary>
        /// Counts down whole seconds and shows the remaining number after the message. Starting at
        /// 5 it shows 5, 4, 3, 2 and 1 about a second apart, then calls StartNextGame. Starting at
        /// 2.5 it shows 2.5, 1.5 and 0.5, and a start of 0 or less calls StartNextGame at once.
        /// </summary>
        public IEnumerator NextGameWaitTime(float NextGameStartTime)
        {
            while (NextGameStartTime > 0)
            {
                TableController.SetWaitMessage("Next game start shortly, Please wait..." + NextGameStartTime);
                yield return new WaitForSeconds(1);
                Debug.Log("NextGameStartTime:" + NextGameStartTime);
                NextGameStartTime--;
            }

            StartNextGame();
        }

        /// <summary>
        /// Also hides the occupants that Enter left visible.
        /// </summary>
        public override void Exit()
        {
            base.Exit();
            TableController.HideNextGameMessage();
            foreach (PlayerController Player in AvailablePlayers)
            {
                Player.ResetPlayerImage();
                Player.Hide();
            }
        }

        /// <summary>
        /// Registers a player who joins during the wait as a guest at PlayerPos. It copies the seat
        /// and Photon ID onto the controller and loads the profile JSON from the player's "profile"
        /// custom property. An empty profile leaves the seat shown without data. An unknown Photon
        /// ID only logs.
        /// </summary>
        public override void PlayerJoin(int PlayerPos, int PhotonID)
        {
            PhotonPlayer photonPlayer = PhotonPlayer.Find(PhotonID);

            if (photonPlayer != null)
            {

                VLog.d("PhotonId Id found");

                PlayerContainer.AddGuestPlayer(PlayerPos, PhotonID);

                PlayerController player = PlayerContainer.Get(PlayerPos);

                player.PlayerType = 0;

                player.GlobalPosition = PlayerPos;

                player.PhotonID = PhotonID;

                ExitGames.Client.Photon.Hashtable customProps = photonPlayer.customProperties;

                string PlayerDataJson = (string)customProps["profile"];

                VLog.d("PlayerDataJson", PlayerDataJson);
                PlayerContainer.Get(PlayerPos).Show();

                if (!string.IsNullOrEmpty(PlayerDataJson))
                {
                    PlayerDataModel PlayerSystemData = JsonUtility.FromJson<PlayerDataModel>(PlayerDataJson);
                    player.SetData(PlayerSystemData);
                }

                // Scores stay hidden on open and joker tables and are shown on every other table
                // type.
                if(GameType == GameType.OPEN_TABLE)
                {
                    player.HidePlayerScore();
                }
                else if(GameType == GameType.JOKER_TABLE)
                {
                    player.HidePlayerScore();
                }
                else
                {
                    player.ShowPlayerScore();
                }
            }
            else
            {
                VLog.d("Photon Id not found");
            }
        }

        /// <summary>
        /// Clients that fail PlayerContainer.isValidUser send nothing when the countdown ends.
        /// </summary>
        public void StartNextGame()
        {
            Debug.Log("StartNextGame()");
            if (PlayerContainer.isValidUser())
            {
                Controller.SendGameCompleteEvent();
            }
        }
    }
}
