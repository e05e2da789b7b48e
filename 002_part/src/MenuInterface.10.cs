using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class MenuInterface : MonoBehaviour
{
	internal sealed partial class kz : GenericGenerator<object>
	{
		internal sealed partial class la : GenericGeneratorEnumerator<object>, IEnumerator
		{
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						bjp.ShowDailyRewardsPopup();
						bjl = bjp.drpCollect.Length - 1;
						// Walks from the last slot down to 0; each slot is hidden first so exactly
						// one of collect, fix or future is left visible.
						while (bjl >= 0)
						{
							bjp.drpCollect[bjl].Hide(true);
							bjp.drpFix[bjl].Hide(true);
							bjp.drpFuture[bjl].Hide(true);
							if (bjl == bjm)
							{
								bjp.drpCollect[bjl].Hide(false);
							}
							else if (bjl > bjm)
							{
								bjp.drpFuture[bjl].Hide(false);
							}
							if (bjl >= bjm)
							{
								// Today and later days show a weekday name; bjl - bjm is the day
								// offset, so with bjm 2 slot 4 shows the weekday two days ahead.
								bjp.drpHeader[bjl].Text = DateTime.Now.AddDays(bjl - bjm).ToString("dddd");
							}
							else
							{
								bjp.drpHeader[bjl].Text = "COLLECTED";
							}
							// Every slot but the last shows its win count; the last slot always
							// shows the mystery drop instead.
							if (bjl < bjp.drpCollect.Length - 1)
							{
								bjp.drpPrize[bjl].Text = string.Empty + bjp.drpWins[bjl];
							}
							else
							{
								bjp.drpPrize[bjl].Text = "MYSTERY DROP";
							}
							bjl--;
						}
						// Index 0 is excluded here, so a failed stage of 0 never swaps its future
						// icon and the footer stays hidden.
						if (bjn && bjo > 0 && bjo < bjp.drpFuture.Length)
						{
							bjp.drpFuture[bjo].Hide(true);
							bjp.drpFix[bjo].Hide(false);
							bjp.drpFooter.Hide(false);
						}
						else
						{
							bjp.drpFooter.Hide(true);
						}
						YieldDefault(1);
						return false;
					default:
						if (bjp.debugDisplay)
						{
							Debug.Log("----!!!! EARNING DAILY REWARD STAGE " + bjm + " !!!!----");
						}
						// Advances the stage by one less than the stored value, clamped to 0..4,
						// and saves it before the popup is drawn in state 2, which reads it back
						// as the current day.
						bjm = Mathf.Clamp(bjm - 1, 0, 4);
						bjp.dailyClaimStage = bjm;
						if (bjn)
						{
							bjp.dailyClaimFailStage = bjo;
						}
						return YieldDefault(2);
				}
			}
		}

	}

	// Runs the alley tutorial once per player (lb)
	public virtual IEnumerator AlleyTutorial()
	{
		return new lb(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class lb : GenericGenerator<object>
	{
		internal MenuInterface owner;

		public lb(MenuInterface self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new lc(owner);
		}

		[Serializable]
		internal sealed class lc : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal MenuInterface owner;

			public lc(MenuInterface self_)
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
						// The flag is written before the tutorial runs, so the tutorial plays once
						// per player even if this generator is started again.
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
	internal sealed class ld : GenericGenerator<WaitForSeconds>
	{
		internal bool progressMod;

		internal MenuInterface owner;

		public ld(bool progressMod, MenuInterface self_)
		{
			this.progressMod = progressMod;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new le(progressMod, owner);
		}

		[Serializable]
		internal sealed class le : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string[] characters;

			internal int eventIndex;

			internal int ladderProgress;

			internal int nextIndex;

			internal int previousIndex;

			internal bool progressMod;

			internal MenuInterface owner;

			public le(bool progressMod, MenuInterface self_)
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
						// Expects at least six competition characters and six holders; fewer would
						// throw on the fixed indexes below.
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
						// The event index is clamped to 0..5 so it always addresses one of the six
						// ladder holders filled above.
						eventIndex = (int)Mathf.Clamp(GlobalControl.CURRENTACTIVEEVENT.eventListIndex, 0f, 5f);
						ladderProgress = Player.LadderProgress[GlobalControl.CURRENTACTIVELADDER.ladderPack][GlobalControl.CURRENTACTIVELADDER.ladderNumber];
						if (!progressMod)
						{
							owner.tpdHolders[eventIndex].SetSelected(true);
							owner.tpdCharDesc.Text = PackHandler.GetCharacterDesc(PackHandler.GetCharacterIndex(characters[eventIndex]));
						}
						else
						{
							owner.tpdCharDesc.Text = "Congratulations! You have triumphed over this opponent.";
						}
						// Later events are locked once they reach the saved ladder progress; those
						// before it are marked defeated.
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
								// The first event is a qualifier, so it reads PASSED rather than
								// DEFEATED.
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
						// Every event before the current one is always shown as beaten, whatever
						// the ladder progress says.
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
						// Without progressMod the ladder is only drawn; the defeat celebration
						// needs the extra states.
						if (!progressMod)
						{
							return false;
						}
						return Yield(3, new WaitForSeconds(0.5f));
					case 3:
						// Closing the popup during a wait ends the celebration early so no
						// animation or sound plays on a hidden popup.
						if (!owner.tpdPopup.gameObject.activeSelf)
						{
							return false;
						}
						owner.tpdHolders[eventIndex].PlayDefeated();
						return Yield(4, new WaitForSeconds(0.2f));
					case 4:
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

	// The end-of-tournament popup; ends when tournEnder is set (lf)
	public virtual IEnumerator ShowEndingTournament()
	{
		return new lf(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class lf : GenericGenerator<object>
	{
		internal MenuInterface owner;

		public lf(MenuInterface self_)
		{
			owner = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new lg(owner);
		}

		[Serializable]
		internal sealed class lg : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal MenuInterface owner;

			public lg(MenuInterface self_)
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
						break;
					default:
						owner.RequestUI("RangeUI-TournamentEnd");
						owner.ShowTournamentPopup(true);
						// The flag is cleared before waiting so a value left over from an earlier
						// popup cannot close this one at once.
						owner.tournEnder = false;
						break;
				}
				// Yields a frame at a time until something else sets tournEnder, then clears it
				// again for the next popup.
				if (!owner.tournEnder)
				{
					return YieldDefault(2);
				}
				owner.tournEnder = false;
				YieldDefault(1);
				return false;
			}
		}
	}
}
