/*
 * Runs the local player's betting turn. Enter finds the acting player and the one before, decides
 * whether the show button means a side show, starts the wave animation, computes the allowed stake
 * range in SetChaalAmount, and may fire auto-chaal or auto-pack. The chaal, pack, show and hammer
 * observers all pass through AllowButtonClick, so at most one of them reaches Controller per turn.
 * The PlayChaal, PlayShow, PlaySideShow and PlayHammer coroutines stop the turn animations, add
 * the stake to the table, and store it in Game.PreviousStack and PreviousChaalType for the next
 * turn's stake calculation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class MyTurn : BaseGameState
    {
        /// <summary>
        /// Posted by WaitForTurnTime ten seconds after that coroutine starts.
        /// </summary>
        public const string MY_TURN_TIME_COMPLETE = "MyTurn.TimeComplete";
        /// <summary>
        /// Handled by ChallLimtCross, which disables the chaal, hammer and show buttons; Exit
        /// enables them again.
        /// </summary>
        public const string MY_TURN_CHALL_LIMIT_CROSS = "MyTurn.ChallLimitCross";

        /// <summary>
        /// Handle of the wave animation started in Enter, kept so Stop can halt it.
        /// </summary>
        Coroutine WaveCoroutine;
        Coroutine NamePlateMoveCoroutine;
        Coroutine RotateCoroutine;

        /// <summary>
        /// Seat whose turn it is, from Game.GetPlayerTurnPosition; -1 means none, and Enter and
        /// Stop check for it.
        /// </summary>
        int PlayerPosition = -1;
        /// <summary>
        /// Seat before PlayerPosition from PlayerContainer.FindPreviousPlayer, used as the target
        /// of show, side show and hammer, and refreshed whenever the side-show check runs again.
        /// </summary>
        int PreviousPlayerPosition = -1;

        /// <summary>
        /// Set true on Enter and false by the first accepted action, so a second tap or an auto
        /// action in the same turn is ignored.
        /// </summary>
        bool AllowButtonClick;
        /// <summary>
        /// True when the show button stands for a side show against the previous player instead of
        /// a plain show; ShowEvent picks the Controller call from it.
        /// </summary>
        bool ForcedSideShow;

        public MyTurn() : base() {

        }

        /// <summary>
        /// Leaves pack available and disables only the other three actions.
        /// </summary>
        public void ChallLimtCross(object sender, object args)
        {
            TableController.DisableChaalButton();
            TableController.DisableHammer();
            TableController.DisableShowButton();
        }

        public override void Enter()
        {
            base.Enter();

            VLog.d("MyTurn", "Enter");
            SoundManager.instance.vibrate ();

            // Each Enter opens a fresh turn, with one action allowed and no side show until the
            // checks below say so.
            AllowButtonClick = true;
            ForcedSideShow = false;

            // These checkboxes stay locked while the turn runs and are unlocked again in Exit.
            TableController.DisablePackChaalCheckbox();
            TableController.DisableShowCheckbox();

            PlayerPosition = Game.GetPlayerTurnPosition();
            PlayerController PlayerTurn = PlayerContainer.Get(PlayerPosition);

            PreviousPlayerPosition = PlayerContainer.FindPreviousPlayer(PlayerPosition);
            PlayerController PreviousPlayerTurn = PlayerContainer.Get(PreviousPlayerPosition);

            PlayerTurn.ResetBackgroundImage();

            List<PlayerController> ChaalPlayers = PlayerContainer.GetActivePlayers();

            // A side show is offered only when at least three players are active, a distinct
            // previous player exists, and both the turn player and that previous player have
            // ChaalType 1. For example, four active players who have both seen get the side-show
            // button, the hammer view and the hammer count. If the previous player is still blind,
            // the hammer view is hidden instead.
            if(ChaalPlayers.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && PlayerTurn.ChaalType == 1 /* Seen */ && PreviousPlayerTurn.ChaalType == 1 /* Seen */)
            {
                ForcedSideShow = true;
                TableController.ShowShowButton(true);
                TableController.ShowHammerView();
                TableController.SetHammersValue(PlayerTurn.Hammers);
            }
            else
            {
                TableController.HideHammerView();
            }

            // With exactly two active players the button is a plain show. ForcedSideShow can stay
            // false here because the three-player branch above cannot have run and it was cleared
            // earlier in Enter.
            if(PlayerContainer.GetActivePlayers().Count == 2)
            {
                TableController.ShowShowButton(false);
            }

            // With no turn position, both the wave animation and the button label are left as they
            // were.
            if (PlayerPosition != -1)
            {
                // Under auto-pack no wave animation starts, because AutoPackCoroutine packs the
                // turn half a second later.
                if(!TableController.IsAutoPack())
                {
                    PlayerTurn.ShowWaveView();
                    // The length comes from Game.PlayerTurnData.Time. When the animation ends,
                    // WaveAnimEnd packs the turn.
                    WaveCoroutine = StartCoroutine(PlayerTurn.RunWaveAnim(Game.PlayerTurnData.Time));
                }

                // ChaalType 1 labels the button Chaal, 0 labels it Blind, and any other value
                // labels it Stupid.
                if(PlayerTurn.ChaalType == 1 /* Seen */)
                {
                    TableController.SetChaalButtonText("Chaal");
                }
                else if(PlayerTurn.ChaalType == 0 /* Blind */)
                {
                    TableController.SetChaalButtonText("Blind");
                }
                else //Stupid
                {
                    TableController.SetChaalButtonText("Stupid");
                }
            }

            // The stake type is read from local seat 0, while the money check below uses
            // PlayerTurn's score.
            long MyChaalType = PlayerContainer.GetPlayerUsingLocal(0).ChaalType;
            decimal MinChaalValue = 0;
            decimal MaxChaalValue = 0;
            bool hasEnoughMoney = true;
            // Besides filling the two bounds, this call already pushes the range to the chaal
            // amount view.
            SetChaalAmount(MyChaalType, PlayerPosition, out MinChaalValue, out MaxChaalValue);

            decimal PlayerScore = PlayerTurn.GetScore();

            // The turn is playable only if the score covers the minimum stake. For example, a
            // score of 8 against a minimum of 10 disables chaal, hammer and show below, while pack
            // stays available.
            if (PlayerScore < MinChaalValue)
            {
                hasEnoughMoney = false;
            }

            // A blind player past the blind limit gets CardSee posted. CardSeeEvent then
            // recomputes the stakes as seen, and the money check is redone on the seen stake.
            if (PlayerTurn.ChaalType == 0 && Game.MaxBlindLimitCrossed()) {
                this.PostNotification("PlayerController.CardSee");
                hasEnoughMoney = PlayerScore >= TableController.GetCurrentChaal();
            }

            // Auto-chaal plays the current stake through the same handler as a tap, so it also
            // uses up AllowButtonClick. It is skipped when the money check failed.
            if (TableController.IsAutoChaal () && hasEnoughMoney)
            {
                ChaalButtonClick (null, TableController.GetCurrentChaal ().ToString ());
            }

            // If auto-chaal and auto-pack are both set, the chaal wins, because the delayed pack
            // finds AllowButtonClick already false and returns.
            if (TableController.IsAutoPack ()) {
                StartCoroutine(AutoPackCoroutine());
            }

            if(!hasEnoughMoney)
            {
                TableController.DisableChaalButton();
                TableController.DisableHammer();
                TableController.DisableShowButton();
            }
        }

        /// <summary>
        /// Undoes every lock that Enter, ChallLimtCross or the money checks applied, and halts the
        /// wave animation through Stop, so the controls are enabled again when the turn ends.
        /// </summary>
        public override void Exit()
        {
            base.Exit();

            VLog.d("MyTurn", "Exit");

            TableController.EnablePackChaalCheckbox();
            TableController.EnableShowCheckbox();

            TableController.ShowChaalAmountView();
            TableController.HideShowButton();
            TableController.HideHammerView();

            Stop();

            TableController.EnableChaalButton();
            TableController.EnableHammer();
            TableController.EnableShowButton();
        }

        /// <summary>
        /// RemoveListeners mirrors this list one for one, with the same handlers and notification
        /// names.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();
            this.AddObserver(ChaalButtonClick, "TableController.ChaalButtonClick");
            this.AddObserver(WaveAnimEnd, "PlayerController.WaveAnimEnd");
            // Besides its other sources, CardSee is posted by Enter itself when a blind player has
            // crossed the blind limit.
            this.AddObserver(CardSeeEvent, "PlayerController.CardSee");
            this.AddObserver(PackButtonClick, "TableController.PackButtonClick");
            this.AddObserver(ShowEvent, "TableController.ShowButtonClick");
            this.AddObserver(HammerButtonClick, "TableController.HammerClick");
            this.AddObserver(ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.RemoveObserver(ChaalButtonClick, "TableController.ChaalButtonClick");
            this.RemoveObserver(WaveAnimEnd, "PlayerController.WaveAnimEnd");
            this.RemoveObserver(CardSeeEvent, "PlayerController.CardSee");
            this.RemoveObserver(PackButtonClick, "TableController.PackButtonClick");
            this.RemoveObserver(ShowEvent, "TableController.ShowButtonClick");
            this.RemoveObserver(HammerButtonClick, "TableController.HammerClick");
            this.RemoveObserver(ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
        }

        /// <summary>
        /// Repeats Enter's side-show and two-player checks for the current turn, recomputing
        /// PreviousPlayerPosition first. In the two-player case it also clears ForcedSideShow
        /// explicitly.
        /// </summary>
        public void SeeCard()
        {
            PlayerController PlayerTurn = PlayerContainer.Get(PlayerPosition);

            PreviousPlayerPosition = PlayerContainer.FindPreviousPlayer(PlayerPosition);
            PlayerController PreviousPlayerTurn = PlayerContainer.Get(PreviousPlayerPosition);

            List<PlayerController> ChaalPlayers = PlayerContainer.GetActivePlayers();

            if(ChaalPlayers.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && PlayerTurn.ChaalType == 1 /* Seen */ && PreviousPlayerTurn.ChaalType == 1 /* Seen */)
            {
                ForcedSideShow = true;
                TableController.ShowShowButton(true);
                TableController.ShowHammerView();
                TableController.SetHammersValue(PlayerTurn.Hammers);
            }
            else
            {
                TableController.HideHammerView();
            }

            if(PlayerContainer.GetActivePlayers().Count == 2)
            {
                ForcedSideShow = false;
                TableController.ShowShowButton(false);
            }
        }

        /// <summary>
        /// A departure can change the previous player and the active count, so the show or
        /// side-show choice is worked out again. Unlike Enter, a failed side-show check here also
        /// hides the show button and clears ForcedSideShow. When only one active player remains,
        /// Stop halts the turn animations.
        /// </summary>
        public override void PlayerLeft(int GlobalPosition)
        {
            base.PlayerLeft(GlobalPosition);

            PlayerController PlayerTurn = PlayerContainer.Get(PlayerPosition);

            PreviousPlayerPosition = PlayerContainer.FindPreviousPlayer(PlayerPosition);
            PlayerController PreviousPlayerTurn = PlayerContainer.Get(PreviousPlayerPosition);

            List<PlayerController> ChaalPlayers = PlayerContainer.GetActivePlayers();

            if(ChaalPlayers.Count >= 3 && PreviousPlayerPosition != -1 && PreviousPlayerPosition != PlayerPosition && PlayerTurn.ChaalType == 1 /* Seen */ && PreviousPlayerTurn.ChaalType == 1 /* Seen */)
            {
                ForcedSideShow = true;
                TableController.ShowShowButton(true);
                TableController.ShowHammerView();
                TableController.SetHammersValue(PlayerTurn.Hammers);
            }
            else
            {
                ForcedSideShow = false;
                TableController.HideShowButton();
                TableController.HideHammerView();
            }

            if(PlayerContainer.GetActivePlayers().Count == 2)
            {
                ForcedSideShow = false;
                TableController.ShowShowButton(false);
            }

            if(PlayerContainer.GetActivePlayers().Count == 1) {
                Stop();
            }
        }

        /// <summary>
        /// Computes the stake range for the turn player from the previous stake and type and from
        /// MyChaalType, then shows it. The base IntChaalValue comes from the boot amount on the
        /// first move (doubled if seen). Otherwise it comes from the previous stake, doubled when a
        /// seen player follows a blind one and halved when a blind player follows a seen one. The
        /// maximum is twice the base, and both are capped at Game.MaxChaal unless that is -1. The
        /// PlayerPosition parameter hides the field of the same name inside this method.
        /// </summary>
        void SetChaalAmount(long MyChaalType, int PlayerPosition, out decimal MinChalValue, out decimal MaxChalValue)
        {
            PlayerController PlayerTurn = PlayerContainer.Get(PlayerPosition);

            bool bInfinityChaal = false;

            int PreviousChaalType = Game.PreviousChaalType;
            decimal PreviousStack = Game.PreviousStack;

            // A non-empty ChalValue in the turn data overrides the stake and type that the last
            // Play* coroutine stored in Game. Show and side_show count as seen, and an unknown
            // status keeps Game's type but still takes the new stake.
            string ChalValue = Game.PlayerTurnData.ChalValue;
            if (!string.IsNullOrEmpty(ChalValue))
            {
                // ChalValue must be a decimal string with a point, whatever the device's locale,
                // because Convert.ToDecimal throws a FormatException otherwise.
                PreviousStack = Convert.ToDecimal(ChalValue, CultureInfo.InvariantCulture);
                switch (Game.PlayerTurnData.LastChalStatus) {
                case "blind":
                    PreviousChaalType = 0;
                    break;
                case "seen":
                    PreviousChaalType = 1;
                    break;
                case "show":
                    PreviousChaalType = 1;
                    break;
                case "side_show":
                    PreviousChaalType = 1;
                    break;
                default:
                    break;
                }
            }

            decimal PlayerScore = PlayerTurn.GetScore();

            decimal IntChaalValue = 0;
            MinChalValue = 0;
            MaxChalValue = 0;

            // MaxChaal -1 means no table limit. The caps below are then skipped, and a player
            // whose score exceeds the maximum may stake up to the whole score.
            if(Game.MaxChaal == -1)
            {
                bInfinityChaal = true;
            }

            VLog.d ("MyChaalType", MyChaalType.ToString(), "PreviousChaalType", PreviousChaalType.ToString(), "PreviousStack", PreviousStack.ToString ());

            //initial round
            if (PreviousChaalType == -1 /*Intial*/)
            {
                // On the first move, blind stakes the boot amount and seen stakes twice that.
                // Example: boot 10, MaxChaal 15, blind, score 12. The base is 10 and the maximum
                // of 20 is capped to 15. A score of 12 is under 15 but covers 10, so the maximum
                // falls to 10, giving a range of 10..10.
                if (MyChaalType == 0/* Blind*/) {
                    IntChaalValue = Game.BootAmount;

                    if (IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = 2 * IntChaalValue;

                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    // A player who can pay the base but not the maximum is held to the base stake.
                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }
                    MinChalValue = IntChaalValue;
                }
                else if(MyChaalType == 1 /* Seen */)
                {
                    IntChaalValue = Game.BootAmount * 2;
                    if(IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = IntChaalValue * 2;
                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    // With no table limit the maximum becomes the whole score. Example: MaxChaal
                    // -1, boot 10, seen, score 1000 gives base 20 and maximum 40, which is then
                    // raised to 1000.
                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }

                    MinChalValue = IntChaalValue;
                }
            }
            else if(PreviousChaalType == 0 /* Blind */)
            {
                // After a blind move the stake carries over unchanged for blind and doubles for
                // seen. For example, a previous stake of 20 gives blind 20..40 and seen 40..80
                // before caps.
                if (MyChaalType == 0/* Blind*/) {

                    IntChaalValue = PreviousStack;

                    if (IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = 2 * IntChaalValue;

                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }
                    MinChalValue = IntChaalValue;
                }
                else if(MyChaalType == 1 /* Seen */)
                {
                    IntChaalValue = PreviousStack * 2;
                    if(IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = IntChaalValue * 2;
                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }

                    MinChalValue = IntChaalValue;
                }
            }
            else if(PreviousChaalType == 1 /* Seen */)
            {
                // After a seen move a blind player pays half, but never less than their own
                // previous chaal, where -1 means none yet. Example: previous stack 40, own
                // previous chaal 30, MaxChaal 100, score 500. Half is 20, which is raised to 30,
                // so the maximum is 60 and the range is 30..60.
                if(MyChaalType == 0/* Blind*/)
                {
                    IntChaalValue = PreviousStack / 2;

                    decimal PreviousChaal = PlayerTurn.PreviousChaal;
                    if(PreviousChaal != -1 && IntChaalValue < PreviousChaal)
                    {
                        IntChaalValue = PreviousChaal;
                    }

                    if(IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = 2 * IntChaalValue;
                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }
                    MinChalValue = IntChaalValue;
                }
                else if(MyChaalType == 1/* Seen */)
                {
                    // Seen after seen repeats the previous stake, with double that as the maximum.
                    IntChaalValue = PreviousStack;
                    if(IntChaalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        IntChaalValue = Game.MaxChaal;
                    }

                    MaxChalValue = IntChaalValue * 2;
                    if(MaxChalValue > Game.MaxChaal && !bInfinityChaal)
                    {
                        MaxChalValue = Game.MaxChaal;
                    }

                    if(PlayerScore > MaxChalValue && bInfinityChaal)
                    {
                        MaxChalValue = PlayerScore;
                    }

                    if(PlayerScore < MaxChalValue && PlayerScore >= IntChaalValue)
                    {
                        MaxChalValue = IntChaalValue;
                    }
                    MinChalValue = IntChaalValue;
                }
            }

            // Any other pair of types, such as ChaalType 2, leaves all three values at zero. The
            // first argument is the preset amount: the minimum when the score is below the
            // maximum, otherwise the maximum. For example, range 30..60 with score 500 presets 60,
            // and score 5 against 10..15 presets 10.
            if(PlayerScore < MaxChalValue)
            {
                TableController.ShowChaalAmountView(MinChalValue, MinChalValue, IntChaalValue);
            }
            else
            {
                TableController.ShowChaalAmountView(MaxChalValue, MinChalValue, IntChaalValue);
            }
        }

        /// <summary>
        /// Waits half a second, then packs through the same guarded handler as a tap.
        /// </summary>
        private IEnumerator AutoPackCoroutine()
        {
            yield return new WaitForSeconds(0.5f);
            PackButtonClick(null, null);
        }

        /// <summary>
        /// The stake arrives as a string in args and is parsed with the current culture, matching
        /// the current-culture ToString that auto-chaal uses in Enter. It is then sent with the
        /// turn player's ChaalType.
        /// </summary>
        void ChaalButtonClick(object sender, object args)
        {
            if(!AllowButtonClick)
            {
                return;
            }

            SoundManager.instance.StartAudioClickSound ();
            AllowButtonClick = false;

            string ChaalValue = (string)args;
            decimal FinalChaalValue = Convert.ToDecimal(ChaalValue);

            int MyChaalType = PlayerContainer.Get(PlayerPosition).ChaalType;

            Controller.PlayChaalOnPlayers(FinalChaalValue, MyChaalType);
        }

        /// <summary>
        /// Sends the pack through Controller at most once per turn. AutoPackCoroutine also reaches
        /// this handler, with null arguments.
        /// </summary>
        void PackButtonClick(object sender, object args)
        {
            if(!AllowButtonClick)
            {
                return;
            }
            SoundManager.instance.StartAudioMyPackSound ();
            AllowButtonClick = false;

            Controller.SendPackEvent();
        }

        /// <summary>
        /// Recomputes the stake range as seen (type 1) and refreshes the button label.
        /// SetChaalAmount lowers the maximum to the base when the score lies between them, so this
        /// check fails only when the score is below the base. For example, with a range of 20..40,
        /// a score of 30 passes and a score of 15 disables chaal, hammer and show.
        /// </summary>
        void CardSeeEvent(object sender, object args)
        {
            decimal MinChaalValue = 0;
            decimal MaxChaalValue = 0;
            bool hasEnoughMoney = true;
            SetChaalAmount(1 /* Seen */, PlayerPosition, out MinChaalValue, out MaxChaalValue);

            PlayerController Player = PlayerContainer.Get(PlayerPosition);
            decimal PlayerScore = Player.GetScore();

            if (PlayerScore < MaxChaalValue)
            {
                hasEnoughMoney = false;
            }

            if (PlayerPosition != -1)
            {
                if (Player.ChaalType == 1)
                { // seen
                    TableController.SetChaalButtonText("Chaal");
                }
                else if (Player.ChaalType == 0)
                { // blind
                    TableController.SetChaalButtonText("Blind");
                }
                else
                { //stupid
                    TableController.SetChaalButtonText("Stupid");
                }
            }

            if(!hasEnoughMoney)
            {
                TableController.DisableChaalButton();
                TableController.DisableHammer();
                TableController.DisableShowButton();
            }
        }

        /// <summary>
        /// Packs the turn when the wave animation finishes, without consulting AllowButtonClick.
        /// Stop in Exit and in the Play* coroutines halts that animation.
        /// </summary>
        void WaveAnimEnd(object sender, object args)
        {
            AllowButtonClick = false;
            Controller.SendPackEvent();
        }

        /// <summary>
        /// Sends a show or side show from the turn player to PreviousPlayerPosition at the current
        /// stake, with ForcedSideShow choosing the Controller call.
        /// </summary>
        void ShowEvent(object sender, object args)
        {
            if(!AllowButtonClick)
            {
                return;
            }
            SoundManager.instance.StartAudioSimpleShowSound ();
            AllowButtonClick = false;

            decimal ChaalValue = TableController.GetCurrentChaal();
            int MyChaalType = PlayerContainer.Get(PlayerPosition).ChaalType;

            int From = PlayerPosition;
            int To = PreviousPlayerPosition;

            if(To == -1)
            {
                VLog.d("You failed programmer, Check the condition");
            }

            if(ForcedSideShow)
            {
                Controller.SideShowPlayer(ChaalValue, MyChaalType, From, To);
            }
            else
            {
                Controller.ShowPlayer(ChaalValue, MyChaalType, From, To);
            }
        }

        /// <summary>
        /// A hammer costs 15 from the turn player's count and is deducted here before the request
        /// goes to Controller. With fewer than 15 the tap is ignored and AllowButtonClick stays
        /// true, so another action can still be chosen. For example, 40 hammers leave 25.
        /// </summary>
        void HammerButtonClick(object sender, object args)
        {
            if(!AllowButtonClick)
            {
                return;
            }
            SoundManager.instance.StartAudioHammerSound ();

            PlayerController PlayerTurn = PlayerContainer.Get(PlayerPosition);
            if(PlayerTurn != null)
            {
                if (PlayerTurn.Hammers < 15) {
                    return;
                }
            }

            AllowButtonClick = false;

            PlayerTurn.SetHammers(PlayerTurn.Hammers - 15);

            decimal ChaalValue = TableController.GetCurrentChaal();
            int MyChaalType = PlayerContainer.Get(PlayerPosition).ChaalType;

            int From = PlayerPosition;
            int To = PreviousPlayerPosition;

            if(To == -1)
            {
                VLog.d("You failed programmer, Check the condition");
            }

            Controller.HammerPlayer(ChaalValue, MyChaalType, From, To);
        }

        /// <summary>
        /// Halts what the turn animates: it hides the wave view, stops any stored coroutine and
        /// resets the background. Each step checks for -1 or null first, so it can run more than
        /// once in a turn.
        /// </summary>
        void Stop()
        {
            PlayerController PlayerTurn = null;
            if (PlayerPosition != -1)
            {
                PlayerTurn = PlayerContainer.Get(PlayerPosition);
                PlayerTurn.HideWaveView();
            }

            if (WaveCoroutine != null)
            {
                StopCoroutine(WaveCoroutine);
            }

            if (NamePlateMoveCoroutine != null)
            {
                StopCoroutine(NamePlateMoveCoroutine);
            }

            if (RotateCoroutine != null)
            {
                StopCoroutine(RotateCoroutine);
            }

            if (PlayerTurn != null)
            {
                PlayerTurn.ResetBackgroundImage();
            }
        }

        /// <summary>
        /// Adds the stake to the table total and records it as the previous stake and type for the
        /// next SetChaalAmount. It then deducts the stake from the turn player's score and plays
        /// the chip and pot text animations in sequence. Example: table 100, chaal 20, score 500
        /// leaves table 120, score 480 and PreviousStack 20. ActionFinish runs after the
        /// animations, or at once when no player is found.
        /// </summary>
        public IEnumerator PlayChaal(decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            Player.ShowChaalAmountView(ChaalValue, ChaalType);

            //animate text
            if (Player != null)
            {
                // PreviousChaal sets the floor for a blind-after-seen stake in SetChaalAmount on
                // this player's next turn.
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();

                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(TableController.AnimateTextSet(ChaalValue, true));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Does the same bookkeeping as PlayChaal, with two differences. The amount view appears on
        /// the From player while the score comes from the turn player. After the pot animation, the
        /// From player's show animation runs toward the To player's show view.
        /// </summary>
        public IEnumerator PlayShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);
            PlayerController ToPlayer = PlayerContainer.Get(To);

            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);

            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            //animate text
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();

                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(TableController.AnimateTextSet(ChaalValue, true));
                yield return StartCoroutine(FromPlayer.ShowViewAnim(ToPlayer.ShowView));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Does the same table, stake and score bookkeeping as PlayChaal, with the amount view
        /// shown on the From player.
        /// </summary>
        public IEnumerator PlaySideShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);

            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);

            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            //animate text
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();

                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(TableController.AnimateTextSet(ChaalValue, true));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Follows the same steps as PlaySideShow. The hammer count itself was already reduced in
        /// HammerButtonClick.
        /// </summary>
        public IEnumerator PlayHammer(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;

            PlayerController FromPlayer = PlayerContainer.Get(From);

            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);

            PlayerController Player = PlayerContainer.Get(PlayerPosition);

            //animate text
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();

                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(TableController.AnimateTextSet(ChaalValue, true));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Counts ten seconds from its start before posting the time-complete notification.
        /// </summary>
        private IEnumerator WaitForTurnTime()
        {
            yield return new WaitForSeconds(10);
            this.PostNotification(MY_TURN_TIME_COMPLETE);
        }
    }
}
