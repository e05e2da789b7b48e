/*
 * Drives menu popups as hand-built coroutine state machines: each MoveNext switches on _state, the
 * default branch runs as the first step, Yield/YieldDefault store the next state and hand Unity a
 * frame or a WaitForSeconds, and state 1 marks a finished enumerator. The daily reward step stores
 * the claimed stage on the owning MenuInterface and fills the reward popup one frame later. The
 * alley tutorial runs behind a flag in Player extra data. The tournament popup lays out a
 * six-event ladder and, in progress mode, animates the opponent just beaten. The ending popup
 * waits frame by frame until the owner's tournEnder flag is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class MenuInterface : MonoBehaviour
{
	internal sealed partial class EarnDailyRewardGenerator : GenericGenerator<object>
	{
		internal sealed partial class EarnDailyRewardEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			public override bool MoveNext()
			{
				// The default branch runs on the first call, stores the stage and yields one frame
				// as state 2; state 2 builds the popup and finishes.
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						self.ShowDailyRewardsPopup();
						// Walks slots from last to first. Each slot first hides all three
						// variants, then shows collect only for today's slot and future only for
						// later ones, so earlier slots end up with none shown. drpFix, drpFuture,
						// drpHeader and drpPrize must be at least as long as drpCollect.
						slot = self.drpCollect.Length - 1;
						while (slot >= 0)
						{
							self.drpCollect[slot].Hide(true);
							self.drpFix[slot].Hide(true);
							self.drpFuture[slot].Hide(true);
							if (slot == stage)
							{
								self.drpCollect[slot].Hide(false);
							}
							else if (slot > stage)
							{
								self.drpFuture[slot].Hide(false);
							}
							if (slot >= stage)
							{
								// Today and later days show a weekday name; slot - stage is the day
								// offset, so with stage 2 slot 4 shows the weekday two days ahead.
								self.drpHeader[slot].Text = DateTime.Now.AddDays(slot - stage).ToString("dddd");
							}
							else
							{
								self.drpHeader[slot].Text = "COLLECTED";
							}
							// Every slot but the last shows its drpWins amount and the last shows
							// a fixed label, so drpWins needs only drpCollect.Length - 1 entries.
							if (slot < self.drpCollect.Length - 1)
							{
								self.drpPrize[slot].Text = string.Empty + self.drpWins[slot];
							}
							else
							{
								self.drpPrize[slot].Text = "MYSTERY DROP";
							}
							slot--;
						}
						// A failed day swaps the future card at failStage for its fix card and
						// shows the footer; a failStage of 0 or one past the array leaves the
						// footer hidden.
						if (failDay && failStage > 0 && failStage < self.drpFuture.Length)
						{
							self.drpFuture[failStage].Hide(true);
							self.drpFix[failStage].Hide(false);
							self.drpFooter.Hide(false);
						}
						else
						{
							self.drpFooter.Hide(true);
						}
						// Records state 1 so any later MoveNext returns false.
						YieldDefault(1);
						return false;
					default:
						if (self.debugDisplay)
						{
							Debug.Log("----!!!! EARNING DAILY REWARD STAGE " + stage + " !!!!----");
						}
						// Turns the incoming stage into a zero-based slot kept in 0..4: stage 3
						// becomes 2, stage 0 clamps to 0 and stage 9 to 4. State 2 compares slots
						// against this clamped value.
						stage = Mathf.Clamp(stage - 1, 0, 4);
						self.dailyClaimStage = stage;
						if (failDay)
						{
							self.dailyClaimFailStage = failStage;
						}
						return YieldDefault(2);
				}
			}
		}

	}

	// Runs the alley tutorial once per player (AlleyTutorialGenerator)
	public virtual IEnumerator AlleyTutorial()
	{
		return new AlleyTutorialGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class AlleyTutorialGenerator : GenericGenerator<object>
	{
		internal MenuInterface owner;

		public AlleyTutorialGenerator(MenuInterface self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new AlleyTutorialEnumerator(owner);
		}

		[Serializable]
		internal sealed class AlleyTutorialEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal MenuInterface owner;

			public AlleyTutorialEnumerator(MenuInterface self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.AlleyTutorialA();
						YieldDefault(1);
						return false;
					default:
						// The flag is written before the one-frame wait, so the tutorial counts as
						// played even if the coroutine is stopped before AlleyTutorialA runs.
						if (Player.Instance.extraData.ContainsKey("alleyTutorialPlayed"))
						{
							return false;
						}
						Player.Instance.extraData["alleyTutorialPlayed"] = true;
						return YieldDefault(2);
				}
			}
		}
	}

	[Serializable]
	internal sealed class ShowTournamentPopupGenerator : GenericGenerator<WaitForSeconds>
	{
		internal bool progressMod;

		internal MenuInterface owner;

		public ShowTournamentPopupGenerator(bool progressMod, MenuInterface self_)
		{
			this.progressMod = progressMod;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ShowTournamentPopupEnumerator(progressMod, owner);
		}

		[Serializable]
		internal sealed class ShowTournamentPopupEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string[] characters;

			internal int eventIndex;

			internal int ladderProgress;

			internal int nextIndex;

			internal int previousIndex;

			internal bool progressMod;

			internal MenuInterface owner;

			public ShowTournamentPopupEnumerator(bool progressMod, MenuInterface self_)
			{
				this.progressMod = progressMod;
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						// Needs at least six competition characters and six tpdHolders; characters
						// map in order onto the six event labels, and only the last holder is
						// marked final.
						characters = MapView.GetAllCompetitionCharacters();
						owner.tpdHolders[0].SetData("EVENT 1", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[0])), "QUALIFYING", string.Empty);
						owner.tpdHolders[0].SpawnPerson(PackHandler.GetCharacterObject(characters[0]));
						owner.tpdHolders[1].SetData("EVENT 2", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[1])), "QUARTER", string.Empty);
						owner.tpdHolders[1].SpawnPerson(PackHandler.GetCharacterObject(characters[1]));
						owner.tpdHolders[2].SetData("EVENT 3", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[2])), "SEMI", string.Empty);
						owner.tpdHolders[2].SpawnPerson(PackHandler.GetCharacterObject(characters[2]));
						owner.tpdHolders[3].SetData("EVENT 4", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[3])), "PRELIM", string.Empty);
						owner.tpdHolders[3].SpawnPerson(PackHandler.GetCharacterObject(characters[3]));
						owner.tpdHolders[4].SetData("EVENT 5", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[4])), "DIVISION", string.Empty);
						owner.tpdHolders[4].SpawnPerson(PackHandler.GetCharacterObject(characters[4]));
						owner.tpdHolders[5].SetData("EVENT 6", PackHandler.GetCharacterName(PackHandler.GetCharacterIndex(characters[5])), "CHAMPIONSHIP", string.Empty);
						owner.tpdHolders[5].SpawnPerson(PackHandler.GetCharacterObject(characters[5]));
						owner.tpdHolders[5].SetFinal(true);
						// Clamped to 0..5 so the index always addresses one of the six holders.
						eventIndex = (int)Mathf.Clamp(GlobalControl.CURRENTACTIVEEVENT.eventListIndex, 0f, 5f);
						ladderProgress = Player.LadderProgress[GlobalControl.CURRENTACTIVELADDER.ladderPack][GlobalControl.CURRENTACTIVELADDER.ladderNumber];
						// Normal mode highlights the current opponent and shows their description;
						// progress mode leaves it unselected and shows a congratulation instead.
						if (!progressMod)
						{
							owner.tpdHolders[eventIndex].SetSelected(true);
							owner.tpdCharDesc.Text = PackHandler.GetCharacterDesc(PackHandler.GetCharacterIndex(characters[eventIndex]));
						}
						else
						{
							owner.tpdCharDesc.Text = "Congratulations! You have triumphed over this opponent.";
						}
						// Events after the current one are locked from ladderProgress onward and
						// shown defeated below it. With eventIndex 2 and ladderProgress 4, holder
						// 3 is defeated while holders 4 and 5 are locked.
						nextIndex = eventIndex + 1;
						while (nextIndex < owner.tpdHolders.Length)
						{
							if (nextIndex >= ladderProgress)
							{
								owner.tpdHolders[nextIndex].SetLocked(true);
							}
							else
							{
								owner.tpdHolders[nextIndex].SetDefeated(true);
								if (nextIndex > 0)
								{
									owner.tpdHolders[nextIndex].SetStatus("DEFEATED");
								}
								else
								{
									owner.tpdHolders[nextIndex].SetStatus("PASSED");
								}
							}
							nextIndex++;
						}
						// Every earlier event is shown as beaten, holder 0 reading PASSED and the
						// rest DEFEATED; the current holder's status is not set in this step.
						previousIndex = eventIndex - 1;
						while (previousIndex >= 0)
						{
							owner.tpdHolders[previousIndex].SetDefeated(true);
							if (previousIndex > 0)
							{
								owner.tpdHolders[previousIndex].SetStatus("DEFEATED");
							}
							else
							{
								owner.tpdHolders[previousIndex].SetStatus("PASSED");
							}
							previousIndex--;
						}
						// Without progress mode the popup stays static and the enumerator ends
						// here.
						if (!progressMod)
						{
							return false;
						}
						return Yield(3, new WaitForSeconds(0.5f));
					case 3:
						// If the popup was closed during the half-second wait, the animation is
						// skipped and the enumerator ends.
						if (!owner.tpdPopup.gameObject.activeSelf)
						{
							return false;
						}
						owner.tpdHolders[eventIndex].PlayDefeated();
						return Yield(4, new WaitForSeconds(0.2f));
					case 4:
						// Checked again after the 0.2-second wait, so the status text, defeat
						// music and voice clip play only while the popup is still open.
						if (owner.tpdPopup.gameObject.activeSelf)
						{
							if (eventIndex > 0)
							{
								owner.tpdHolders[eventIndex].SetStatus("DEFEATED");
							}
							else
							{
								owner.tpdHolders[eventIndex].SetStatus("PASSED");
							}
							AudioHandler.PlayBGMOnce(Resources.Load("Audio/Music_Defeated", typeof(AudioClip)) as AudioClip);
							AudioHandler.PlayUISound(Resources.Load("Audio/Doug_WellDoneDefeated", typeof(AudioClip)) as AudioClip);
							YieldDefault(1);
						}
						return false;
					default:
						return YieldDefault(2);
				}
			}
		}

	}

	// The end-of-tournament popup; ends when tournEnder is set (ShowEndingTournamentGenerator)
	public virtual IEnumerator ShowEndingTournament()
	{
		return new ShowEndingTournamentGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class ShowEndingTournamentGenerator : GenericGenerator<object>
	{
		internal MenuInterface owner;

		public ShowEndingTournamentGenerator(MenuInterface self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ShowEndingTournamentEnumerator(owner);
		}

		[Serializable]
		internal sealed class ShowEndingTournamentEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal MenuInterface owner;

			public ShowEndingTournamentEnumerator(MenuInterface self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				// The default step opens the tournament end UI and the popup in progress mode,
				// then clears tournEnder so a flag left over from earlier cannot end this popup at
				// once.
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						break;
					default:
						owner.RequestUI("RangeUI-TournamentEnd");
						owner.ShowTournamentPopup(true);
						owner.tournEnder = false;
						break;
				}
				// Each frame re-enters as state 2 and checks the flag again until tournEnder is
				// set.
				if (!owner.tournEnder)
				{
					return YieldDefault(2);
				}
				// Cleared on exit so the next showing also starts from false.
				owner.tournEnder = false;
				YieldDefault(1);
				return false;
			}
		}
	}
}
