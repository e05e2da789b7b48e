using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class MenuInterface : MonoBehaviour
{
	// The animated range results screen (jf)
	public virtual IEnumerator AnimateResultScreen()
	{
		return new jf(this).GetEnumerator();
	}

	internal sealed partial class jf : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jf(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jg(menu);
		}

		internal sealed partial class jg : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal StorageManager.RangeResult bem;

			internal bool ben;

			internal string beo;

			internal float bep;

			internal int beq;

			internal int ber;

			internal int bes;

			internal bool bet;

			internal GameObject beu;

			internal int bev;

			internal float bew;

			internal int bex;

			internal bool bey;

			internal string bez;

			internal int bfa;

			internal GameObject bfb;

			internal MenuInterface bfc;

			public jg(MenuInterface self_)
			{
				bfc = self_;
			}

			/// <summary>
			/// Coroutine state machine for the animated results screen. State 0 (default) sets up
			/// the prize values, state 2 steps the hit pips, state 3 slides the score bar, state 4
			/// stamps the medal, state 5 plays the voice line, state 6 steps the prize rows and
			/// state 7 clears the level-up blocker. Once resultSkipper is true, every later step
			/// ends the coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (bfc.resultSkipper)
						return false;
					bex++;
					return ContinuePips();
				case 3:
					if (bfc.resultSkipper)
						return false;
					AudioHandler.PlayUISound(AudioHandler.aUIResultBarSlide);
					bfc.StartCoroutine_Auto(bfc.resultBulgeBar.LerpOverTime(1, bfc.sScorePercent * 0.01f));
					bfc.StartCoroutine_Auto(bfc.LerpSpriteTextValue(bfc.resultScoreSlideLabel, 0,
						bfc.sTotalScore, 1, false));
					return Yield(4, new WaitForSeconds(1));
				case 4:
					if (bfc.resultSkipper)
						return false;
					bey = false;
					if (bfc.sScoreResult == "Failed")
						bey = true;
					bez = bfc.sScoreResult;
					if (bez == "Platinum")
						bfc.starLevel = 4;
					else if (bez == "Gold")
						bfc.starLevel = 3;
					else if (bez == "Silver")
						bfc.starLevel = 2;
					else if (bez == "Bronze")
						bfc.starLevel = 1;
					else
					{
						bfc.resultStampFailed.Hide(false);
						bfc.starLevel = 0;
					}

					AudioHandler.PlayUISound(AudioHandler.aUIResultStamp);
					if (bfc.sScoreResult != "Failed")
					{
						bfc.ToggleStarItems(bfc.starLevel.ToString());
						bfc.StartCoroutine_Auto(bfc.AnimateStars(bfc.starLevel));
					}

					bfc.resultStampPanel.BringIn();
					return Yield(5, new WaitForSeconds(0.4f));
				case 5:
					if (PlayerPrefs.GetInt("VO_Flawless", 0) == 1)
					{
						AudioHandler.LoadAnnounce(Announcement.FlawlessVictory);
					}
					else
					{
						if (bfc.sScoreResult == "Platinum")
						{
							AudioHandler.LoadAnnounce(Announcement.Platinum);
						}

						if (bey)
						{
							AudioHandler.LoadAnnounce(Announcement.ChallengeFailed);
						}
					}

					if (bfc.resultSkipper)
						return false;
					bfa = 0;
					return ContinuePrizes();
				case 6:
					if (bfc.resultSkipper)
						return false;
					bfa++;
					return ContinuePrizes();
				case 7:
					// The blocker is cleared only if no level-up popup is open at this point.
					// Otherwise LEVELUPPENDING stays set.
					if (!bfc.levelUpPopup.gameObject.activeSelf)
					{
						bfc.resultPendingLevelUpBlocker.Hide(true);
						GlobalControl.LEVELUPPENDING = false;
					}

					YieldDefault(1);
					return false;
				default:
					bfc.completedEvent = true;
					bfc.ResetResultScreen();
					bfc.TabBarHideBack();
					bfc.allStars.SetActive(true);
					bfc.updateResultBar = true;
					// The next-rank label shows previousRank + 2, presumably so that a zero-based
					// rank index is shown as the following rank counted from one.
					bfc.resultNextLevel.Text = (Player.Instance.previousRank + 2).ToString();
					bfc.resultProgressBar.SetValue(bfc.rankProgressBar.currentValue);
					bfc.EnableUIListener(true);
					bfc.resultSkipper = false;
					bfc.resultPrizeAdded = false;
					bem = null;
					bem = GlobalControl.LASTRANGERESULT;
					bfc.thisEvent = GlobalControl.CURRENTACTIVEEVENT;
					bfc.thisLadder = GlobalControl.CURRENTACTIVELADDER;
					bfc.resultScoreSlideLabel.Text = "0";
					bfc.eventReward = bfc.CalculateEventReward(bem.scoreResult);
					ben = true;
					beo = bem.scoreResult;
					if (beo == "Failed")
					{
						// Failed, Bronze and Silver cap the event reward at 0, 300 and 600 and
						// clear ben, so only higher results add prize money to the ladder event
						// record.
						bfc.eventReward = Mathf.Clamp(bfc.eventReward, 0, 0);
						ben = false;
					}
					else if (beo == "Bronze")
					{
						bfc.eventReward = Mathf.Clamp(bfc.eventReward, 0, 300);
						ben = false;
					}
					else if (beo == "Silver")
					{
						bfc.eventReward = Mathf.Clamp(bfc.eventReward, 0, 600);
						ben = false;
					}

					// The perfect-reload ratio divides by totalReloads clamped to 1..100, so zero
					// reloads gives 0 instead of a division by zero. For example, 6 perfect of 8
					// gives 0.75, which becomes 19 prize and 75 experience.
					bep = bem.perfectReloads / Mathf.Clamp((float) bem.totalReloads, 1f, 100f) * 1f;
					bfc.sValues = new int[5];
					bfc.sValues[0] = bfc.eventReward;
					// Every prize slot is capped: reloads up to 25, bonus up to 50 (2 each),
					// accuracy up to 50 (half the percent) and streak up to 50 (5 each). For
					// example, 84% accuracy gives 42 and a streak of 7 gives 35.
					bfc.sValues[1] = Mathf.Clamp(Mathf.RoundToInt(bep * 25), 0, 25);
					bfc.sValues[2] = Mathf.Clamp(bem.BonusPoints * 2, 0, 50);
					bfc.sValues[3] = (int) Mathf.Clamp(Mathf.Round(bem.AccuracyPercentage / 2), 0, 50);
					bfc.sValues[4] = Mathf.Clamp(bem.LongestStreak * 5, 0, 50);
					if (bfc.sValues[3] < 0)
						bfc.sValues[3] = 0;
					bfc.totalPrize = bfc.sValues[0] + bfc.sValues[1] + bfc.sValues[2] + bfc.sValues[3] +
					                 bfc.sValues[4];
					beq = Player.Instance.Score;
					ber = GlobalControl.RANKINCREMENTS[Player.Instance.previousRank];
					if (bfc.debugDisplay)
						Debug.Log(new StringBuilder().Append(" Checking for level up requirements, Score : ")
							.Append(beq).Append(" + total Prize : ").Append(bfc.totalPrize)
							.Append(" ||| Next rank Score is ").Append(ber).ToString());
					bes = 0;
					if (PlayerPrefs.HasKey("PendingExperience") && PlayerPrefs.GetInt("PendingExperience") != 0)
						bes = PlayerPrefs.GetInt("PendingExperience");
					// A level-up is only flagged while a higher rank exists in RANKINCREMENTS.
					// Pending experience counts toward the threshold because it is added to weapon
					// experience in the same payout.
					if (Player.Instance.previousRank + 1 <
					    Extensions.get_length((System.Array) GlobalControl.RANKINCREMENTS))
					{
						if (Player.Instance.Score + bfc.totalPrize + bes >= ber)
						{
							GlobalControl.LEVELUPPENDING = true;
							bfc.resultPendingLevelUpBlocker.Hide(false);
						}
					}
					else
					{
						Debug.Log(" Skipping Rank up due to cap");
					}

					bfc.sExValues = new int[5];
					bfc.sExValues[0] = 0;
					bfc.sExValues[1] = Mathf.Clamp(Mathf.RoundToInt(bep * 100), 0, 100);
					bfc.sExValues[2] = bem.BonusPoints;
					bfc.sExValues[3] = (int) Mathf.Round(bem.AccuracyPercentage);
					bfc.sExValues[4] = bem.LongestStreak;
					if (bfc.sExValues[3] < 0)
						bfc.sExValues[3] = 0;
					if (GlobalControl.CURRENTACTIVELADDER.ladderName == "Daily")
					{
						bfc.resultTextToggle.Text = "Bullseyes";
						// On the Daily ladder the bonus slot pays 10 per bullseye and is not
						// capped, replacing the capped bonus-point value set above. totalPrize was
						// already summed before this line, so it does not include this change.
						bfc.sValues[2] = bem.bullseyes * 10;
						bfc.sExValues[2] = bem.bullseyes;
					}
					else
					{
						bfc.resultTextToggle.Text = "Headshots";
					}

					bfc.sCurrentScore = 0;
					bfc.sTargetsHit = PlayerPrefs.GetInt("FinaliseScore.TargetsHit");
					bfc.sNumberOfTargets = PlayerPrefs.GetInt("FinaliseScore.TargetsHit");
					bfc.sTotalScore = bem.Score;
					bfc.sTopScore = bem.topScore;
					bfc.sScorePercent = bem.scorePercent;
					bfc.sTopTargets = PlayerPrefs.GetInt("FinaliseScore.TotalTargets");
					bfc.sScoreResult = bem.scoreResult;
					// Number of pips to show, scaled to 10 for a full hit rate. For example, 7
					// hits of 10 targets gives 7.0, so pips drop while checkCurr is below 7. When
					// TotalTargets is 0 the float division gives Infinity or NaN and is not
					// guarded.
					bfc.checkTarHits = bfc.sNumberOfTargets * 1f / (bfc.sTopTargets * 1f) * 10f;
					bfc.checkAddPerPip = 1f;
					bfc.checkCurr = 0;
					bfc.challengeCover.SetActive(false);
					if (GlobalControl.CURRENTGAMEMODE == GameMode.SideshowRange &&
					    bfc.tutorialHandler.IsTutorialEnded())
						bfc.dailyRangeBlocker.SetActive(true);
					else
						bfc.dailyRangeBlocker.SetActive(false);
					bet = true;
					bfc.sTotalTimeTaken = bem.Time;
					bfc.sAverageTimeTaken = Mathf.RoundToInt(PlayerPrefs.GetFloat("FinaliseScore.TimeBonus"));
					if (!(bfc.sAverageTimeTaken >= 0)) bfc.sAverageTimeTaken = 0;
					bfc.sGotAchievements = false;
					if (bfc.sScoreResult == "Failed")
					{
						// A failed round loses the event reward from both the total and its
						// display slot. The stat bonuses are still paid.
						bfc.totalPrize = bfc.totalPrize - bfc.sValues[0];
						bfc.sValues[0] = 0;
						bfc.allStars.SetActive(false);
						if (bfc.tutorialHandler.IsTutorialEnded())
							bfc.challengeCover.SetActive(true);
						bet = false;
					}

					if (LoanedWeapon.isUsingLoanedWeapon && bfc.tutorialHandler.IsTutorialEnded())
					{
						bfc.dailyRangeBlocker.SetActive(true);
						bet = false;
					}

					// The challenge tutorial popup appears only once, tracked by the extraData
					// key. Failed runs and runs with a loaned weapon cleared bet, so they never
					// show it.
					if (bet && bfc.tutorialHandler.IsTutorialEnded() &&
					    !Player.Instance.extraData.ContainsKey("rangeResultChallengeTutShown"))
					{
						Debug.Log("SHOWING CHALLENG POPUPR");
						Player.Instance.extraData["rangeResultChallengeTutShown"] = true;
						GlobalControl.CHALLENGERANGERESULTPOPUPISUP = true;
						bfc.ShowRangeTutorialPopup("You can send this as a challenge to your friends!",
							new Vector3(500.31073f, -0.7397907f, 0), true, false, false, true);
						beu = GameObject.Find(
							"UI-Master/RangeUI-AnimatedResults/ANR_Container/ANR_Container_Buttons/ANR_BTNPanel/BtnStandChallenge/Button_MyWep");
						if (beu)
							beu.AddComponent(typeof(HighlightButton));
					}
					else
					{
						Debug.Log("NOT SHOWING IT" + bet + bfc.tutorialHandler.IsTutorialEnded() +
						          Player.Instance.extraData.ContainsKey("rangeResultChallengeTutShown") + "tff");
					}

					bfc.resultPrizeTotalInner.Text = "0";
					bev = 0;
					while (bev < Extensions.get_length((System.Array) bfc.sValues))
					{
						bfc.resultPrizeInner[bev].Text = "0";
						bfc.resultPrizeInfo[bev].Text = "-";
						bev++;
					}

					bfc.resultBulgeBar.SetValue(0);
					if (bfc.sScoreResult == "Failed")
					{
						AudioHandler.StopBGM();
					}
					else
					{
						bfc.StartCoroutine_Auto(
							AudioHandler.PlayBGMThenContinue(AudioHandler.aRRMusic, AudioHandler.aBGMusic));
					}

					bew = 0.15f;
					bfc.StartCoroutine_Auto(bfc.LerpSpriteTextTime(bfc.resultTimeDisplay, 0, bfc.sTotalTimeTaken,
						2));
					bfc.StartCoroutine_Auto(bfc.LerpSpriteTextValue(bfc.resultTargetsHitA, 0, bfc.sTargetsHit, 1));
					bfc.StartCoroutine_Auto(bfc.LerpSpriteTextValue(bfc.resultAvgTimeDisplay, 0,
						(int) bfc.sAverageTimeTaken, 1, false));
					bex = 0;
					return ContinuePips();
				}
			}

			/// <summary>
			/// One pip drops every bew seconds until all pips are shown or the hit share is
			/// reached. The final wait of 0.5 - bew keeps the step before the bar slide at a fixed
			/// total.
			/// </summary>
			private bool ContinuePips()
			{
				if (bex < Extensions.get_length((System.Array) bfc.resultPips) && bfc.checkCurr < bfc.checkTarHits)
				{
					AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
					bfc.resultPips[bex].BringIn();
					bfc.checkCurr = bfc.checkCurr + bfc.checkAddPerPip;
					return Yield(2, new WaitForSeconds(bew));
				}

				return Yield(3, new WaitForSeconds(0.5f - bew));
			}

			/// <summary>
			/// Prize rows with a nonzero value pause 0.5 s and re-enter through state 6. Zero rows
			/// count on without waiting. sCurrentScore builds the running total shown on screen and
			/// is then paid out.
			/// </summary>
			private bool ContinuePrizes()
			{
				while (bfa < Extensions.get_length((System.Array) bfc.resultPrizeInner))
				{
					bfc.StartCoroutine_Auto(bfc.ResultAddToScoreTotalOverTime(bfc.resultPrizeInner[bfa], 0, bfc.sValues[bfa], 0.4f));
					if (bfa > 0)
					{
						if (bfa == 3)
						{
							bfc.StartCoroutine_Auto(bfc.LerpSpriteTextValue(bfc.resultPrizeInfo[bfa].spriteText, 0,
								bfc.sExValues[bfa], 0.4f, true));
						}
						else if (bfa == 1)
						{
							bfc.StartCoroutine_Auto(bfc.ResultAddToScoreTotalOverTime(bfc.resultPrizeInfo[bfa],
								0, bfc.sExValues[bfa], 0.4f, true));
						}
						else
						{
							bfc.StartCoroutine_Auto(bfc.ResultAddToScoreTotalOverTime(bfc.resultPrizeInfo[bfa], 0, bfc.sExValues[bfa],
								0.4f));
						}
					}

					bfc.StartCoroutine_Auto(bfc.ResultAddToScoreTotalOverTime(bfc.resultPrizeTotalInner, bfc.sCurrentScore,
						bfc.sValues[bfa], 0.4f));
					bfc.sCurrentScore = bfc.sCurrentScore + bfc.sValues[bfa];
					AudioHandler.PlayUISound(AudioHandler.aUIResultCashCount);
					if (bfc.sValues[bfa] > 0)
					{
						return Yield(6, new WaitForSeconds(0.5f));
					}

					if (bfc.resultSkipper)
						return false;
					bfa++;
				}

				// resultPrizeAdded guards against paying more than once if this point is reached
				// again. It is reset only in the setup state.
				if (!bfc.resultPrizeAdded)
				{
					bfc.resultPrizeAdded = true;
					// The money paid out is sCurrentScore, the animated sum of sValues, which can
					// differ from totalPrize on the Daily ladder. Weapon experience and player
					// progress use totalPrize.
					Player.PrizeMoneyOwned = Player.PrizeMoneyOwned + bfc.sCurrentScore;
					Player.Instance.prizeMoneyEarned = Player.Instance.prizeMoneyEarned + bfc.sCurrentScore;
					if (bfc.debugDisplay)
						Debug.Log(new StringBuilder().Append("Adding ").Append(bfc.sCurrentScore)
							.Append(" onto prize money to make ").Append(Player.PrizeMoneyOwned).ToString());
					if (PlayerPrefs.HasKey("PendingExperience"))
					{
						if (PlayerPrefs.GetInt("PendingExperience") != 0)
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
								Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] +
								(bfc.totalPrize + PlayerPrefs.GetInt("PendingExperience"));
						else
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
								Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] +
								bfc.totalPrize;
					}
					else
						Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] + bfc.totalPrize;
					if (bfc.debugDisplay)
						Debug.Log("Prize Money earnt with current gun = " +
						          Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID]);
					if (ben)
						Player.LadderEventScores[bfc.thisLadder.ladderPack][bfc.thisLadder.ladderNumber][
								(int) bfc.thisEvent.eventListIndex].prizeMoneyReceived =
							Player.LadderEventScores[bfc.thisLadder.ladderPack][bfc.thisLadder.ladderNumber][
									(int) bfc.thisEvent.eventListIndex].prizeMoneyReceived +
							bfc.prizeMoneyEarnt;
					Player.Instance.UpdatePlayerProgress(bfc.totalPrize);
					bfc.UpdateTabBar(false, true);
					Player.Save();
					// The experience won climbs the rank on the results' bar, with the level-up
					// popup when a rank is gained
					bfc.StartCoroutine_Auto(bfc.CheckRank());
				}

				AudioHandler.PlayUISound(AudioHandler.aUIResultEnd);
				if (bfc.tutorialHandler.tutorialEventIndex < 18 && !GlobalControl.LEVELUPPENDING)
				{
					bfb = GameObject.Find("ANR_Container_Buttons/ANR_BTNPanel/Button_Next");
					if (bfb && !bfb.GetComponent(typeof(HighlightButton)))
						bfb.AddComponent(typeof(HighlightButton));
				}

				// Setting resultSkipper ends any later resumption of this coroutine.
				// PendingExperience is zeroed because it has just been applied.
				bfc.resultSkipper = true;
				bfc.updateResultBar = false;
				PlayerPrefs.SetInt("PendingExperience", 0);
				return Yield(7, new WaitForSeconds(2));
			}
		}
	}

	// Validates the offers, then launches a sale weapon or an upgrade offer (jl)
	public virtual IEnumerator ValidateOffer()
	{
		return new jl(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class jl : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jl(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jm(menu);
		}

		[Serializable]
		internal sealed class jm : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public jm(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Checks the offers. A sale weapon is launched after one fade time. Otherwise an
			/// upgrade offer is started if one is pending.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						menu.LaunchWeaponOffer();
						YieldDefault(1);
						return false;
					default:
						OfferManager.Validate();
						if (GlobalControl.SALEWEAPON != null)
						{
							return Yield(2, new WaitForSeconds(menu.GetFadeTime()));
						}

						if (OfferManager.upgradeOfferPending)
							menu.StartCoroutine_Auto(menu.LaunchUpgradeOffer());
						YieldDefault(1);
						return false;
				}
			}
		}
	}

	// The mechanic's upgrade offer once the tutorial is over (jn)
	public virtual IEnumerator LaunchUpgradeOffer()
	{
		return new jn(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class jn : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jn(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jo(menu);
		}

		[Serializable]
		internal sealed class jo : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public jo(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// After the tutorial, waits for the fade plus the load fade, then clears the pending
			/// flag before showing the mechanic dialogue.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						OfferManager.upgradeOfferPending = false;
						menu.ShowDialoguePopup(GlobalControl.MECHANICNAME, "Hey you haven't upgraded your gun recently.\nI've got some great Upgrades available.\n\nStep into my workshop and let's tweak that shooter.", "UPGRADE", "Upgrade your weapon?", true, "No Thanks", "DeclineUpgradeOffer", "Upgrade", "LaunchModShowcaseOffer", "mechanic");
						YieldDefault(1);
						return false;
					default:
						if (menu.debugDisplay)
							Debug.Log(" Launch Upgrade Offer if not in tutorial");
						if (menu.tutorialHandler.IsTutorialEnded())
						{
							return Yield(2, new WaitForSeconds(menu.GetFadeTime() + menu.GetLoadFadeTime()));
						}

						return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed class jp : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jp(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new jq(menu);
		}

		[Serializable]
		internal sealed class jq : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public jq(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Ladder award: 5 coins, then after 2 s it returns to the menu. Once the fades have
			/// finished, it offers an unowned weapon if the tutorial is over.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						AudioHandler.PlayBGM(AudioHandler.aBGMusic);
						menu.TabBarShowBack();
						menu.TabBarBack();
						return Yield(3, new WaitForSeconds(menu.GetFadeTime() * 2 + menu.GetLoadFadeTime()));
					case 3:
						if (menu.tutorialHandler.IsTutorialEnded())
						{
							GlobalControl.SALEWEAPON = OfferManager.GetUnownedWeapon(OfferItem.All);
							menu.LaunchWeaponOffer();
						}
						else if (GlobalControl.debugDisplay)
						{
							Debug.Log(" Skipping Weapon Offer as tutorial is stil.l running");
						}

						YieldDefault(1);
						return false;
					default:
						if (menu.debugDisplay)
							Debug.Log(" Collect Award ");
						OfferManager.ladderCompleted = false;
						menu.AddCoinsSynced(5);
						menu.UpdateTabBar(true, true);
						return Yield(2, new WaitForSeconds(2));
				}
			}
		}
	}

	// Photo mode's camera button: the capture after a moment, then the flash and the popup (jr)
	public virtual IEnumerator TakeScreenshot()
	{
		return new jr(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class jr : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jr(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new js(menu);
		}

		[Serializable]
		internal sealed class js : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public js(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Waits 0.4 s before capturing the screen and showing the screenshot popup.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						((ShowcaseHandler) menu.showcaseHandler.GetComponent(typeof(ShowcaseHandler))).CaptureScreen();
						menu.StartCoroutine_Auto(menu.showcaseHandler.TriggerScreenshotPopUp());
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new WaitForSeconds(0.4f));
				}
			}
		}
	}

	[Serializable]
	internal sealed class jt : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public jt(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ju(menu);
		}

		[Serializable]
		internal sealed class ju : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameObject dealerObject;

			internal MenuInterface menu;

			public ju(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Fades out and, after mainFadeTime, opens the dealer. A dealer that already exists is
			/// left alone, so a second one is never instantiated.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						menu.SetTabBarBackExit();
						menu.DealerDegrade();
						// Menu music is restarted only if nothing is playing, so a track already
						// playing is not cut off.
						if (!AudioHandler.BGMAudioSource.isPlaying)
							AudioHandler.PlayBGM(AudioHandler.aBGMusic);
						if (menu.dealerManager)
						{
							if (menu.debugDisplay)
								Debug.Log("Already in the dealer, please tell Sam how you managed this");
						}
						else
						{
							if (menu.showcaseHandler)
								menu.showcaseHandler.DestroyShowcaseHandler();
							menu.RequestUI("DealerUI");
							menu.EnableUIListener(false);
							GlobalControl.SetGameMode(GameMode.Dealer);
							dealerObject = (GameObject) Instantiate(Resources.Load("Dealer/Dealer"));
							menu.dealerManager = (DealerManager) dealerObject.GetComponent(typeof(DealerManager));
						}

						YieldDefault(1);
						return false;
					default:
						AudioHandler.PlayUISound(AudioHandler.aUIButton);
						menu.FadeOut(true);
						return Yield(2, new WaitForSeconds(menu.mainFadeTime));
				}
			}
		}
	}

	// Brings in or dismisses a popup; storeItem gives the popup's icon (HandlePopUpGenerator)
	public virtual IEnumerator HandlePopUp(PanelType panelType, bool bringIn, StoreItem storeItem)
	{
		return new HandlePopUpGenerator(panelType, bringIn, storeItem, this).GetEnumerator();
	}

	[Serializable]
	internal sealed partial class HandlePopUpGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal PanelType panelType;

		internal bool bringIn;

		internal StoreItem storeItem;

		internal MenuInterface menu;

		public HandlePopUpGenerator(PanelType panelType, bool bringIn, StoreItem storeItem, MenuInterface self_)
		{
			this.panelType = panelType;
			this.bringIn = bringIn;
			this.storeItem = storeItem;
			menu = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new HandlePopUpEnumerator(panelType, bringIn, storeItem, menu);
		}

		[Serializable]
		internal sealed partial class HandlePopUpEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal UIBistateInteractivePanel panel;

			internal UIBistateInteractivePanel background;

			internal bool loadIcon;

			internal string iconPath;

			internal Transform iconPlacement;

			internal bool showIconChildren;

			internal TypeOfItem itemType;

			internal string calibre;

			internal WeaponType weaponType;

			internal string[] nameParts;

			internal AttributeUpgrade upgrade;

			internal PanelType panelTypeCase;

			internal Transform child;

			internal IEnumerator oldIcons;

			internal GameObject icon;

			internal IEnumerator iconChildren;

			internal TypeOfItem badgeItemType;

			internal Attachment attachment;

			internal Transform plusBadge;

			internal AttributeUpgrade badgeUpgrade;

			internal PanelType panelType;

			internal bool bringIn;

			internal StoreItem storeItem;

			internal MenuInterface self;

			public HandlePopUpEnumerator(PanelType panelType, bool bringIn, StoreItem storeItem, MenuInterface self_)
			{
				this.panelType = panelType;
				this.bringIn = bringIn;
				this.storeItem = storeItem;
				self = self_;
			}
		}
	}
}
