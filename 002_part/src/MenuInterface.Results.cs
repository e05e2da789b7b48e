/*
 * Drives the range results screen and several menu sequences as hand-written coroutine state
 * machines on MenuInterface. Each public method wraps a generator whose enumerator keeps its
 * locals as fields and switches on _state. The first MoveNext runs the default case. Yield(n,
 * wait) hands Unity a WaitForSeconds and resumes at case n, while YieldDefault(1) followed by
 * return false ends the run. The results sequence builds prize rows, drops hit pips, slides the
 * score bar, stamps the medal and counts up the prizes, then credits money and experience and
 * saves the player. The resultSkipper flag on MenuInterface is checked between steps and ends the
 * sequence early once it is set.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class MenuInterface : MonoBehaviour
{
	// The animated range results screen (AnimateResultScreenGenerator)
	public virtual IEnumerator AnimateResultScreen()
	{
		// Every call builds a new generator and enumerator, so each StartCoroutine run gets fresh
		// step state and begins at the default case.
		return new AnimateResultScreenGenerator(this).GetEnumerator();
	}

	internal sealed partial class AnimateResultScreenGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The MenuInterface handed to each enumerator this generator creates.
		/// </summary>
		internal MenuInterface menu;

		public AnimateResultScreenGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new AnimateResultScreenEnumerator(menu);
		}

		internal sealed partial class AnimateResultScreenEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Snapshot of GlobalControl.LASTRANGERESULT taken in the first step; every prize row
			/// is computed from it.
			/// </summary>
			internal StorageManager.RangeResult rangeResult;

			/// <summary>
			/// Cleared for Failed, Bronze and Silver in the first step. It is read after the prize
			/// count-up to decide whether the ladder event record is credited.
			/// </summary>
			internal bool recordsPrizeMoney;

			internal string scoreResult;

			/// <summary>
			/// Perfect reloads divided by total reloads, with the divisor clamped to 1..100, so a
			/// run with zero total reloads divides by 1.
			/// </summary>
			internal float perfectReloadRatio;

			internal int playerScore;

			/// <summary>
			/// Score threshold for the next rank, read from RANKINCREMENTS at previousRank.
			/// </summary>
			internal int nextRankScore;

			/// <summary>
			/// Experience carried in the PendingExperience pref. It counts toward the level-up
			/// check here, is added to weapon experience once the prizes are paid, and is then
			/// reset to 0.
			/// </summary>
			internal int pendingExperience;

			internal bool showChallengeTutorial;

			internal GameObject challengeButton;

			/// <summary>
			/// Loop counter for resetting the prize labels, kept as a field like every other local
			/// of this enumerator.
			/// </summary>
			internal int clearIndex;

			/// <summary>
			/// Seconds between pip drops; set to 0.15 before the first pip.
			/// </summary>
			internal float pipInterval;

			/// <summary>
			/// Index of the next pip to drop, advanced in case 2 after each pip's wait.
			/// </summary>
			internal int pipIndex;

			internal bool failed;

			internal string stampResult;

			/// <summary>
			/// Row of the prize table being counted up; rows 0 to 4 match sValues and sExValues.
			/// </summary>
			internal int prizeIndex;

			internal GameObject nextButton;

			internal MenuInterface self;

			public AnimateResultScreenEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			/// <summary>
			/// Each case is one resume point, taken in this order: default (set up and compute),
			/// case 2 once per pip, case 3 bar slide, case 4 stamp, case 5 announcements and first
			/// prize row, case 6 once per further prize row, case 7 final unblock. Returning false
			/// at any resultSkipper check stops the sequence where it stands.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					// State 1 is the finished state left by YieldDefault(1).
					return false;
				case 2:
					if (self.resultSkipper)
						return false;
					// Runs after each pip's wait; ContinuePips either drops the next pip or moves
					// on to case 3.
					pipIndex++;
					return ContinuePips();
				case 3:
					if (self.resultSkipper)
						return false;
					AudioHandler.PlayUISound(AudioHandler.aUIResultBarSlide);
					// The bar fills to the score percent as a 0..1 value over 1 second (73 percent
					// gives 0.73), while the slide label counts from 0 up to the total score.
					self.StartCoroutine_Auto(self.resultBulgeBar.LerpOverTime(1, self.sScorePercent * 0.01f));
					self.StartCoroutine_Auto(self.LerpSpriteTextValue(self.resultScoreSlideLabel, 0,
						self.sTotalScore, 1, false));
					return Yield(4, new WaitForSeconds(1));
				case 4:
					if (self.resultSkipper)
						return false;
					failed = false;
					if (self.sScoreResult == "Failed")
						failed = true;
					stampResult = self.sScoreResult;
					// Only the four medal names map to star levels 4 down to 1. Any other result,
					// Failed included, shows the failed stamp and gets level 0.
					if (stampResult == "Platinum")
						self.starLevel = 4;
					else if (stampResult == "Gold")
						self.starLevel = 3;
					else if (stampResult == "Silver")
						self.starLevel = 2;
					else if (stampResult == "Bronze")
						self.starLevel = 1;
					else
					{
						self.resultStampFailed.Hide(false);
						self.starLevel = 0;
					}

					AudioHandler.PlayUISound(AudioHandler.aUIResultStamp);
					// Stars are toggled and animated only for a passing result; starLevel is
					// passed as text to pick the star items.
					if (self.sScoreResult != "Failed")
					{
						self.ToggleStarItems(self.starLevel.ToString());
						self.StartCoroutine_Auto(self.AnimateStars(self.starLevel));
					}

					self.resultStampPanel.BringIn();
					return Yield(5, new WaitForSeconds(0.4f));
				case 5:
					// A set VO_Flawless pref replaces the Platinum and failed announcements with
					// the flawless one.
					if (PlayerPrefs.GetInt("VO_Flawless", 0) == 1)
					{
						AudioHandler.LoadAnnounce(Announcement.FlawlessVictory);
					}
					else
					{
						if (self.sScoreResult == "Platinum")
						{
							AudioHandler.LoadAnnounce(Announcement.Platinum);
						}

						if (failed)
						{
							AudioHandler.LoadAnnounce(Announcement.ChallengeFailed);
						}
					}

					// The announcement is loaded before this skip check, so it still happens when
					// the screen is skipped during the stamp wait.
					if (self.resultSkipper)
						return false;
					prizeIndex = 0;
					return ContinuePrizes();
				case 6:
					if (self.resultSkipper)
						return false;
					// Reached only after a row with a nonzero value waited 0.5 seconds. Zero rows
					// never yield, so they never come here.
					prizeIndex++;
					return ContinuePrizes();
				case 7:
					// After the final 2 second wait, the level-up blocker is lifted only if the
					// level-up popup is not open; otherwise the blocker and LEVELUPPENDING stay as
					// they are.
					if (!self.levelUpPopup.gameObject.activeSelf)
					{
						self.resultPendingLevelUpBlocker.Hide(true);
						GlobalControl.LEVELUPPENDING = false;
					}

					YieldDefault(1);
					return false;
				default:
					// First step: reset the screen and flags, read the run result, build the prize
					// rows, decide on the level-up block and the challenge tutorial, and clear the
					// labels. It then starts the music and the first counters before the pips
					// drop.
					self.completedEvent = true;
					self.ResetResultScreen();
					self.TabBarHideBack();
					self.allStars.SetActive(true);
					self.updateResultBar = true;
					self.resultNextLevel.Text = (Player.Instance.previousRank + 2).ToString();
					self.resultProgressBar.SetValue(self.rankProgressBar.currentValue);
					self.EnableUIListener(true);
					// resultSkipper and resultPrizeAdded are reset here so a new run of the screen
					// can play fully and credit its prize once.
					self.resultSkipper = false;
					self.resultPrizeAdded = false;
					rangeResult = GlobalControl.LASTRANGERESULT;
					self.thisEvent = GlobalControl.CURRENTACTIVEEVENT;
					self.thisLadder = GlobalControl.CURRENTACTIVELADDER;
					self.resultScoreSlideLabel.Text = "0";
					// The event reward is computed from the medal name and then capped per medal
					// below.
					self.eventReward = self.CalculateEventReward(rangeResult.scoreResult);
					recordsPrizeMoney = true;
					scoreResult = rangeResult.scoreResult;
					if (scoreResult == "Failed")
					{
						// Failed, Bronze and Silver cap the event reward at 0, 300 and 600 and
						// clear recordsPrizeMoney, so only higher results add prize money to the ladder event
						// record.
						self.eventReward = Mathf.Clamp(self.eventReward, 0, 0);
						recordsPrizeMoney = false;
					}
					else if (scoreResult == "Bronze")
					{
						self.eventReward = Mathf.Clamp(self.eventReward, 0, 300);
						recordsPrizeMoney = false;
					}
					else if (scoreResult == "Silver")
					{
						self.eventReward = Mathf.Clamp(self.eventReward, 0, 600);
						recordsPrizeMoney = false;
					}

					// Worked example: 8 perfect reloads out of 10 gives 0.8, so sValues[1] is 20
					// of a maximum 25 and sExValues[1] shows 80.
					perfectReloadRatio = rangeResult.perfectReloads / Mathf.Clamp((float) rangeResult.totalReloads, 1f, 100f) * 1f;
					// sValues holds the prize for each row (event reward, reloads, bonus points,
					// accuracy, streak) and sExValues the raw figure shown beside it; both use
					// index order 0 to 4.
					self.sValues = new int[5];
					self.sValues[0] = self.eventReward;
					self.sValues[1] = Mathf.Clamp(Mathf.RoundToInt(perfectReloadRatio * 25), 0, 25);
					// Each row is clamped. For example, 30 bonus points give 60, capped at 50;
					// 87.4 percent accuracy gives round(43.7) = 44; a streak of 7 gives 35.
					self.sValues[2] = Mathf.Clamp(rangeResult.BonusPoints * 2, 0, 50);
					self.sValues[3] = (int) Mathf.Clamp(Mathf.Round(rangeResult.AccuracyPercentage / 2), 0, 50);
					self.sValues[4] = Mathf.Clamp(rangeResult.LongestStreak * 5, 0, 50);
					if (self.sValues[3] < 0)
						self.sValues[3] = 0;
					// totalPrize is used both as the prize total here and as the experience
					// credited to the weapon later.
					self.totalPrize = self.sValues[0] + self.sValues[1] + self.sValues[2] + self.sValues[3] +
					                 self.sValues[4];
					playerScore = Player.Instance.Score;
					nextRankScore = GlobalControl.RANKINCREMENTS[Player.Instance.previousRank];
					if (self.debugDisplay)
						Debug.Log(new StringBuilder().Append(" Checking for level up requirements, Score : ")
							.Append(playerScore).Append(" + total Prize : ").Append(self.totalPrize)
							.Append(" ||| Next rank Score is ").Append(nextRankScore).ToString());
					pendingExperience = 0;
					if (PlayerPrefs.HasKey("PendingExperience") && PlayerPrefs.GetInt("PendingExperience") != 0)
						pendingExperience = PlayerPrefs.GetInt("PendingExperience");
					// The check runs only while a rank above previousRank exists in
					// RANKINCREMENTS; at the cap no level-up is marked.
					if (Player.Instance.previousRank + 1 <
					    GlobalControl.RANKINCREMENTS.Length)
					{
						// Adds the current score, this run's prize and any pending experience.
						// Reaching the threshold sets LEVELUPPENDING and shows the blocker, which
						// case 7 may lift.
						if (Player.Instance.Score + self.totalPrize + pendingExperience >= nextRankScore)
						{
							GlobalControl.LEVELUPPENDING = true;
							self.resultPendingLevelUpBlocker.Hide(false);
						}
					}
					else
					{
						Debug.Log(" Skipping Rank up due to cap");
					}

					self.sExValues = new int[5];
					self.sExValues[0] = 0;
					self.sExValues[1] = Mathf.Clamp(Mathf.RoundToInt(perfectReloadRatio * 100), 0, 100);
					self.sExValues[2] = rangeResult.BonusPoints;
					self.sExValues[3] = (int) Mathf.Round(rangeResult.AccuracyPercentage);
					self.sExValues[4] = rangeResult.LongestStreak;
					if (self.sExValues[3] < 0)
						self.sExValues[3] = 0;
					// On the Daily ladder the bonus row is replaced by bullseyes at 10 each, with
					// no 50 cap, and its label changes to match.
					if (GlobalControl.CURRENTACTIVELADDER.ladderName == "Daily")
					{
						self.resultTextToggle.Text = "Bullseyes";
						self.sValues[2] = rangeResult.bullseyes * 10;
						self.sExValues[2] = rangeResult.bullseyes;
					}
					else
					{
						self.resultTextToggle.Text = "Headshots";
					}

					self.sCurrentScore = 0;
					self.sTargetsHit = PlayerPrefs.GetInt("FinaliseScore.TargetsHit");
					self.sNumberOfTargets = PlayerPrefs.GetInt("FinaliseScore.TargetsHit");
					self.sTotalScore = rangeResult.Score;
					self.sTopScore = rangeResult.topScore;
					self.sScorePercent = rangeResult.scorePercent;
					self.sTopTargets = PlayerPrefs.GetInt("FinaliseScore.TotalTargets");
					self.sScoreResult = rangeResult.scoreResult;
					// Share of targets in tenths. For example, 15 of 20 gives 7.5; with one unit
					// per pip, 8 pips drop (checkCurr 0 to 7 are all under 7.5) if that many pips
					// exist.
					self.checkTarHits = self.sNumberOfTargets * 1f / (self.sTopTargets * 1f) * 10f;
					self.checkAddPerPip = 1f;
					self.checkCurr = 0;
					self.challengeCover.SetActive(false);
					// The daily range blocker is on for the sideshow range after the tutorial; a
					// loaned weapon below also turns it on.
					if (GlobalControl.CURRENTGAMEMODE == GameMode.SideshowRange &&
					    self.tutorialHandler.IsTutorialEnded())
						self.dailyRangeBlocker.SetActive(true);
					else
						self.dailyRangeBlocker.SetActive(false);
					showChallengeTutorial = true;
					self.sTotalTimeTaken = rangeResult.Time;
					self.sAverageTimeTaken = Mathf.RoundToInt(PlayerPrefs.GetFloat("FinaliseScore.TimeBonus"));
					// Floors a negative average time at 0.
					if (!(self.sAverageTimeTaken >= 0)) self.sAverageTimeTaken = 0;
					self.sGotAchievements = false;
					if (self.sScoreResult == "Failed")
					{
						// A failed run loses the event reward row, shows no stars and, once the
						// tutorial has ended, covers the challenge button.
						self.totalPrize = self.totalPrize - self.sValues[0];
						self.sValues[0] = 0;
						self.allStars.SetActive(false);
						if (self.tutorialHandler.IsTutorialEnded())
							self.challengeCover.SetActive(true);
						showChallengeTutorial = false;
					}

					if (LoanedWeapon.isUsingLoanedWeapon && self.tutorialHandler.IsTutorialEnded())
					{
						self.dailyRangeBlocker.SetActive(true);
						showChallengeTutorial = false;
					}

					// The challenge tutorial popup appears only once, tracked by the extraData
					// key. Failed runs and runs with a loaned weapon cleared showChallengeTutorial, so they never
					// show it.
					if (showChallengeTutorial && self.tutorialHandler.IsTutorialEnded() &&
					    !Player.Instance.extraData.ContainsKey("rangeResultChallengeTutShown"))
					{
						Debug.Log("SHOWING CHALLENG POPUPR");
						Player.Instance.extraData["rangeResultChallengeTutShown"] = true;
						GlobalControl.CHALLENGERANGERESULTPOPUPISUP = true;
						self.ShowRangeTutorialPopup("You can send this as a challenge to your friends!",
							new Vector3(500.31073f, -0.7397907f, 0), true, false, false, true);
						// The challenge button is looked up by its full scene path and highlighted
						// only if it is found.
						challengeButton = GameObject.Find(
							"UI-Master/RangeUI-AnimatedResults/ANR_Container/ANR_Container_Buttons/ANR_BTNPanel/BtnStandChallenge/Button_MyWep");
						if (challengeButton)
							challengeButton.AddComponent(typeof(HighlightButton));
					}
					else
					{
						Debug.Log("NOT SHOWING IT" + showChallengeTutorial + self.tutorialHandler.IsTutorialEnded() +
						          Player.Instance.extraData.ContainsKey("rangeResultChallengeTutShown") + "tff");
					}

					self.resultPrizeTotalInner.Text = "0";
					clearIndex = 0;
					// Every prize row starts at 0, with a dash as its info text, before the
					// count-up.
					while (clearIndex < self.sValues.Length)
					{
						self.resultPrizeInner[clearIndex].Text = "0";
						self.resultPrizeInfo[clearIndex].Text = "-";
						clearIndex++;
					}

					self.resultBulgeBar.SetValue(0);
					// A failed run stops the music. Otherwise the results music plays, followed by
					// the normal background music.
					if (self.sScoreResult == "Failed")
					{
						AudioHandler.StopBGM();
					}
					else
					{
						self.StartCoroutine_Auto(
							AudioHandler.PlayBGMThenContinue(AudioHandler.aRRMusic, AudioHandler.aBGMusic));
					}

					pipInterval = 0.15f;
					// These counters run alongside the pips, which drop one per yield.
					self.StartCoroutine_Auto(self.LerpSpriteTextTime(self.resultTimeDisplay, 0, self.sTotalTimeTaken,
						2));
					self.StartCoroutine_Auto(self.LerpSpriteTextValue(self.resultTargetsHitA, 0, self.sTargetsHit, 1));
					self.StartCoroutine_Auto(self.LerpSpriteTextValue(self.resultAvgTimeDisplay, 0,
						(int) self.sAverageTimeTaken, 1, false));
					pipIndex = 0;
					// ContinuePips drops the first pip, or goes straight to the bar slide when no
					// pip qualifies.
					return ContinuePips();
				}
			}

			/// <summary>
			/// One pip drops every pipInterval seconds until all pips are shown or the hit share is
			/// reached. The final wait of 0.5 - pipInterval keeps the step before the bar slide at a fixed
			/// total.
			/// </summary>
			private bool ContinuePips()
			{
				// Stops at whichever comes first: the last pip, or checkCurr reaching
				// checkTarHits. Zero hits drop no pip.
				if (pipIndex < self.resultPips.Length && self.checkCurr < self.checkTarHits)
				{
					AudioHandler.PlayUISound(AudioHandler.aUIResultDropDown);
					self.resultPips[pipIndex].BringIn();
					self.checkCurr = self.checkCurr + self.checkAddPerPip;
					return Yield(2, new WaitForSeconds(pipInterval));
				}

				return Yield(3, new WaitForSeconds(0.5f - pipInterval));
			}

			/// <summary>
			/// Counts up the prize rows from prizeIndex on. Each row starts its value counter, its
			/// raw-figure counter (row 0 has none and keeps the dash) and a total counter that
			/// starts from the running sCurrentScore. A row worth more than 0 yields 0.5 seconds
			/// and resumes in case 6; a zero row moves straight on. After the last row the prize is
			/// credited once, and the sequence waits 2 seconds before case 7.
			/// </summary>
			private bool ContinuePrizes()
			{
				while (prizeIndex < self.resultPrizeInner.Length)
				{
					self.StartCoroutine_Auto(self.ResultAddToScoreTotalOverTime(self.resultPrizeInner[prizeIndex], 0, self.sValues[prizeIndex], 0.4f));
					if (prizeIndex > 0)
					{
						if (prizeIndex == 3)
						{
							self.StartCoroutine_Auto(self.LerpSpriteTextValue(self.resultPrizeInfo[prizeIndex].spriteText, 0,
								self.sExValues[prizeIndex], 0.4f, true));
						}
						else if (prizeIndex == 1)
						{
							self.StartCoroutine_Auto(self.ResultAddToScoreTotalOverTime(self.resultPrizeInfo[prizeIndex],
								0, self.sExValues[prizeIndex], 0.4f, true));
						}
						else
						{
							self.StartCoroutine_Auto(self.ResultAddToScoreTotalOverTime(self.resultPrizeInfo[prizeIndex], 0, self.sExValues[prizeIndex],
								0.4f));
						}
					}

					self.StartCoroutine_Auto(self.ResultAddToScoreTotalOverTime(self.resultPrizeTotalInner, self.sCurrentScore,
						self.sValues[prizeIndex], 0.4f));
					// Running total, so the next row's total counter starts where this one ends.
					// For example, rows of 300 and 20 make the total count from 0 to 300, then
					// from 300 to 320.
					self.sCurrentScore = self.sCurrentScore + self.sValues[prizeIndex];
					AudioHandler.PlayUISound(AudioHandler.aUIResultCashCount);
					if (self.sValues[prizeIndex] > 0)
					{
						return Yield(6, new WaitForSeconds(0.5f));
					}

					if (self.resultSkipper)
						return false;
					prizeIndex++;
				}

				// The guard makes the crediting happen once per run of the screen, since it is
				// reset only in the first step.
				if (!self.resultPrizeAdded)
				{
					self.resultPrizeAdded = true;
					// Prize money gets the counted total, while weapon experience below gets
					// totalPrize plus any pending experience.
					Player.PrizeMoneyOwned = Player.PrizeMoneyOwned + self.sCurrentScore;
					Player.Instance.prizeMoneyEarned = Player.Instance.prizeMoneyEarned + self.sCurrentScore;
					if (self.debugDisplay)
						Debug.Log(new StringBuilder().Append("Adding ").Append(self.sCurrentScore)
							.Append(" onto prize money to make ").Append(Player.PrizeMoneyOwned).ToString());
					// The branches differ only when PendingExperience is nonzero; in that case it
					// is added on top of totalPrize.
					if (PlayerPrefs.HasKey("PendingExperience"))
					{
						if (PlayerPrefs.GetInt("PendingExperience") != 0)
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
								Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] +
								(self.totalPrize + PlayerPrefs.GetInt("PendingExperience"));
						else
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
								Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] +
								self.totalPrize;
					}
					else
						Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] =
							Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID] + self.totalPrize;
					if (self.debugDisplay)
						Debug.Log("Prize Money earnt with current gun = " +
						          Player.Instance.weaponExperience[GlobalControl.ACTIVEWEAPON.weaponID]);
					if (recordsPrizeMoney)
						Player.LadderEventScores[self.thisLadder.ladderPack][self.thisLadder.ladderNumber][
								(int) self.thisEvent.eventListIndex].prizeMoneyReceived =
							Player.LadderEventScores[self.thisLadder.ladderPack][self.thisLadder.ladderNumber][
									(int) self.thisEvent.eventListIndex].prizeMoneyReceived +
							self.prizeMoneyEarnt;
					// Progress is updated and the tab bar refreshed before Player.Save, so the
					// save includes this run's money and experience.
					Player.Instance.UpdatePlayerProgress(self.totalPrize);
					self.UpdateTabBar(false, true);
					Player.Save();
					// The experience won climbs the rank on the results' bar, with the level-up
					// popup when a rank is gained
					self.StartCoroutine_Auto(self.CheckRank());
				}

				AudioHandler.PlayUISound(AudioHandler.aUIResultEnd);
				// During the early tutorial, with no level-up pending, the Next button is
				// highlighted; the component check stops a second HighlightButton being added.
				if (self.tutorialHandler.tutorialEventIndex < 18 && !GlobalControl.LEVELUPPENDING)
				{
					nextButton = GameObject.Find("ANR_Container_Buttons/ANR_BTNPanel/Button_Next");
					if (nextButton && !nextButton.GetComponent(typeof(HighlightButton)))
						nextButton.AddComponent(typeof(HighlightButton));
				}

				// resultSkipper is set once the count-up is over. Case 7, the next step, does not
				// check it, so the final unblock still runs.
				self.resultSkipper = true;
				self.updateResultBar = false;
				// Pending experience was added to the weapon above, so it is cleared to stop it
				// counting again on the next run.
				PlayerPrefs.SetInt("PendingExperience", 0);
				return Yield(7, new WaitForSeconds(2));
			}
		}
	}

	// Validates the offers, then launches a sale weapon or an upgrade offer (ValidateOfferGenerator)
	public virtual IEnumerator ValidateOffer()
	{
		// A fresh enumerator per call, so each offer check starts from the default case.
		return new ValidateOfferGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class ValidateOfferGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public ValidateOfferGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ValidateOfferEnumerator(menu);
		}

		[Serializable]
		internal sealed class ValidateOfferEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public ValidateOfferEnumerator(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Validate runs first. A sale weapon takes priority and is launched after one fade
			/// time; otherwise a pending upgrade offer starts its own coroutine and this one ends
			/// at once.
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

	// The mechanic's upgrade offer once the tutorial is over (LaunchUpgradeOfferGenerator)
	public virtual IEnumerator LaunchUpgradeOffer()
	{
		return new LaunchUpgradeOfferGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class LaunchUpgradeOfferGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public LaunchUpgradeOfferGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LaunchUpgradeOfferEnumerator(menu);
		}

		[Serializable]
		internal sealed class LaunchUpgradeOfferEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public LaunchUpgradeOfferEnumerator(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// Runs only once the tutorial has ended; during the tutorial it ends without clearing
			/// upgradeOfferPending, so the offer stays pending. Otherwise it waits the fade plus
			/// the load fade, clears the flag before the dialogue so ValidateOffer will not start
			/// it again, and shows the mechanic's dialogue. The dialogue receives the button labels
			/// and the names DeclineUpgradeOffer and LaunchModShowcaseOffer.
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

	/// <summary>
	/// Clears the ladderCompleted offer flag and adds 5 synced coins. After 2 seconds it restores
	/// the music and the tab bar back. After two fades plus the load fade, it offers an unowned
	/// weapon if the tutorial has ended.
	/// </summary>
	[Serializable]
	internal sealed class CollectAwardGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public CollectAwardGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new CollectAwardEnumerator(menu);
		}

		[Serializable]
		internal sealed class CollectAwardEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public CollectAwardEnumerator(MenuInterface self_)
			{
				menu = self_;
			}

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
							// The sale weapon is picked from all unowned weapons and stored
							// globally before LaunchWeaponOffer is called.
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

	// Photo mode's camera button: the capture after a moment, then the flash and the popup (TakeScreenshotGenerator)
	public virtual IEnumerator TakeScreenshot()
	{
		return new TakeScreenshotGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class TakeScreenshotGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public TakeScreenshotGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new TakeScreenshotEnumerator(menu);
		}

		[Serializable]
		internal sealed class TakeScreenshotEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface menu;

			public TakeScreenshotEnumerator(MenuInterface self_)
			{
				menu = self_;
			}

			/// <summary>
			/// The 0.4 second wait comes before the capture, and the popup coroutine is started
			/// only after CaptureScreen returns.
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

	/// <summary>
	/// Enters the dealer: a button sound and a fade out first, then after mainFadeTime the dealer
	/// scene is set up.
	/// </summary>
	[Serializable]
	internal sealed class LaunchDealerGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuInterface menu;

		public LaunchDealerGenerator(MenuInterface self_)
		{
			menu = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LaunchDealerEnumerator(menu);
		}

		[Serializable]
		internal sealed class LaunchDealerEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameObject dealerObject;

			internal MenuInterface menu;

			public LaunchDealerEnumerator(MenuInterface self_)
			{
				menu = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						menu.SetTabBarBackExit();
						menu.DealerDegrade();
						if (!AudioHandler.BGMAudioSource.isPlaying)
							AudioHandler.PlayBGM(AudioHandler.aBGMusic);
						// An existing dealerManager means the dealer is already loaded, so no
						// second Dealer prefab is created.
						if (menu.dealerManager)
						{
							if (menu.debugDisplay)
								Debug.Log("Already in the dealer, please tell Sam how you managed this");
						}
						else
						{
							// The showcase handler is destroyed before the dealer UI is requested.
							// The game mode is switched before the Dealer prefab is loaded from
							// Resources and its DealerManager cached on the menu.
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
		// The arguments are copied into the generator and then into each enumerator it creates.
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
			/// <summary>
			/// The popup's working values are kept as fields so they survive between yields.
			/// </summary>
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

			internal Transform child;

			internal IEnumerator oldIcons;

			internal GameObject icon;

			internal IEnumerator iconChildren;

			internal TypeOfItem badgeItemType;

			internal Attachment attachment;

			internal Transform plusBadge;

			internal AttributeUpgrade badgeUpgrade;

			/// <summary>
			/// Copies of the HandlePopUp arguments, set once in the constructor.
			/// </summary>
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
