/*
 * Runs the menu's popups and several timed menu sequences as hand-built coroutine state machines.
 * A caller or public wrapper builds a generator that holds the MenuInterface and any arguments,
 * and each GetEnumerator returns a fresh enumerator, so each run keeps its own step state. Every
 * MoveNext branches on _state. The first call runs the default or setup step, each Yield or
 * YieldDefault names the next state and the wait before it, and state 1 is the finished state that
 * returns false. The popup handler hides the other popups, picks and fills the requested panel,
 * then one frame later loads an item icon into the attachment placement and brings the panel in.
 * The other sequences chain fades, tutorial steps, range loading, highlight buttons, effect timing
 * and the app-launch daily reward check through MenuInterface members and GlobalControl and Player
 * statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class MenuInterface : MonoBehaviour
{
	internal sealed partial class HandlePopUpGenerator : GenericGenerator<object>
	{
		internal sealed partial class HandlePopUpEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Popup state machine. Entering with bringIn false dismisses the panelType panel, and its background
			/// if any, then finishes. Entering with bringIn true hides every other popup, picks the
			/// panel for panelType, and activates it if it is inactive. In that case it waits one frame
			/// before the icon load and BringIn run in state 2. An already active panel finishes
			/// without being brought in again.
			/// </summary>
			public override bool MoveNext()
			{
				// State 1 is the finished state: every ending branch below calls YieldDefault(1)
				// before returning false, so any later MoveNext stops at once.
				if (_state == 1)
				{
					return false;
				}
				// Any state other than 1 or 2, which is 0 on the first call, runs the setup. State
				// 2 is reached only after the one-frame yield that follows activating a bring-in
				// panel.
				if (_state != 2)
				{
					// The global flag follows the direction of this call: true while bringing a
					// popup in, false on any dismissal.
					GlobalControl.popUpActive = bringIn;
					// Clearing these fields makes the state-2 step depend only on what this setup
					// pass selects.
					panel = null;
					background = null;
					loadIcon = false;
					iconPath = null;
					iconPlacement = null;
					showIconChildren = false;
					if (bringIn)
					{
						// activePopUp is recorded only on bring-in, so after a dismissal it still
						// names the last popup brought in.
						self.activePopUp = panelType;
						// An animated showcase is switched back to its previous mode whenever a
						// popup opens. Other showcase modes are left alone.
						if (self.showcaseHandler && GlobalControl.SHOWCASEMODE == ShowcaseMode.Animated)
						{
							self.showcaseHandler.ReturnToPreviousMode();
						}
					}
					// storeItem is read on every entry, dismissals included, so it must be set
					// before the enumerator runs. The item type chooses only the icon path, not
					// the panel.
					itemType = storeItem.typeOfItem;
					if (itemType == TypeOfItem.UpgradeAttachment)
					{
						// Example: an upgrade attachment with short name X gives the Resources
						// path Icons/UpgradeRibbon/UpgradeIcon-X, which is loaded in state 2.
						iconPath = "Icons/UpgradeRibbon/UpgradeIcon-" + storeItem.shortNameOfItem;
						loadIcon = true;
					}
					else if (itemType == TypeOfItem.Attachment)
					{
						if (storeItem.shortNameOfItem.Contains("NativeMag"))
						{
							// If the weapon type matches none of the branches below, calibre stays
							// null and the path gets an empty calibre part.
							calibre = null;
							// The calibre part comes from the active weapon's type, not from the
							// item, so the same magazine item maps to different icons on different
							// weapons.
							weaponType = GlobalControl.ACTIVEWEAPON.weaponType;
							if (weaponType == WeaponType.Assault || weaponType == WeaponType.Heavy || weaponType == WeaponType.Rifle || weaponType == WeaponType.Battle)
							{
								calibre = "556";
							}
							else if (weaponType == WeaponType.SMG || weaponType == WeaponType.Pistol)
							{
								calibre = "9x19";
							}
							else if (weaponType == WeaponType.Shotgun)
							{
								calibre = "12G";
							}
							// "NativeMag"[8] is the character 'g', so the name is split on every
							// g. Since the name contains NativeMag, index 1 always exists.
							// Example: NativeMagExt on an SMG splits into NativeMa and Ext, giving
							// AttachmentIcon-NativePlus_9x19_Ext. Any g earlier in the name shifts
							// which piece lands at index 1.
							nameParts = storeItem.shortNameOfItem.Split("NativeMag"[8]);
							iconPath = "Icons/AttachmentRibbon/AttachmentIcon-NativePlus_" + calibre + "_" + nameParts[1];
							loadIcon = true;
						}
						else
						{
							// Any other attachment uses its short name directly as the icon
							// suffix.
							iconPath = "Icons/AttachmentRibbon/AttachmentIcon-" + storeItem.shortNameOfItem;
							loadIcon = true;
						}
					}
					else if (itemType == TypeOfItem.AttributeUpgrade)
					{
						// The as cast yields null unless the object really is an AttributeUpgrade,
						// and the next line reads it, so the type tag and the class must agree.
						// Only ammunition-type upgrades get an icon; other attribute upgrades
						// leave loadIcon false.
						upgrade = storeItem as AttributeUpgrade;
						if (upgrade.upgradeType == UpgradeType.AmmunitionType)
						{
							iconPath = "Icons/UpgradeRibbon/UpgradeIcon-Ammo_" + storeItem.shortNameOfItem;
							loadIcon = true;
						}
					}
					// In upgrades mode no icon is loaded, whatever path was built above.
					if (GlobalControl.CURRENTGAMEMODE == GameMode.Upgrades)
					{
						loadIcon = false;
						showIconChildren = false;
					}
					// Every panel the switch below can pick is in this list. So on a bring-in the
					// chosen panel is inactive at the activeSelf check, and the run goes on to
					// state 2. Background objects are not hidden here.
					if (bringIn)
					{
						self.ammoBoxPanel.gameObject.SetActive(false);
						self.achievementPanel.gameObject.SetActive(false);
						self.screenshotPopup.gameObject.SetActive(false);
						self.screenShotConfirm.gameObject.SetActive(false);
						self.inviteFriendPanel.gameObject.SetActive(false);
						self.genericPopup.gameObject.SetActive(false);
						self.dealerPurchPopup.gameObject.SetActive(false);
						// dpwPurchaseObject is hidden on every bring-in and re-shown below only
						// for DialoguePurchase, so a plain Dialogue popup opens without the
						// purchase row.
						self.dpwPurchaseObject.SetActive(false);
						self.dpwPopup.gameObject.SetActive(false);
						self.purchaseConfirmationPanel.gameObject.SetActive(false);
						self.purchaseWeaponSimConfirmation.gameObject.SetActive(false);
						self.simOptionsPopup.gameObject.SetActive(false);
						self.attachPurchPopup.gameObject.SetActive(false);
						self.loginSelectionPopup.gameObject.SetActive(false);
						self.loginOffline.gameObject.SetActive(false);
						self.loginViaEmailPopup.gameObject.SetActive(false);
						self.loginViaEmailPasswordPopup.gameObject.SetActive(false);
						self.loginViaEmailUsernamePopup.gameObject.SetActive(false);
						self.rangeTutorialPopup.gameObject.SetActive(false);
						self.rangeTutorialPopupThin.gameObject.SetActive(false);
						self.popup_SU.gameObject.SetActive(false);
						self.cspPopup.gameObject.SetActive(false);
						self.ispPopup.gameObject.SetActive(false);
						self.loginMergePanel.gameObject.SetActive(false);
						self.speechPopup.gameObject.SetActive(false);
						self.timegatePopup.gameObject.SetActive(false);
						self.challengeComingSoon.gameObject.SetActive(false);
					}
					// Six types set a background: TimeGate, ChallengeComing, LoginSelection and
					// the three email login popups. That background is dismissed or brought in
					// together with its panel.
					switch (panelType)
					{
					case PanelType.Achievement:
						panel = self.achievementPanel;
						break;
					case PanelType.AmmoBox:
						panel = self.ammoBoxPanel;
						break;
					case PanelType.TimeGate:
						panel = self.timegatePopup;
						background = self.timegatePanelBackground;
						break;
					case PanelType.ChallengeComing:
						panel = self.challengeComingSoon;
						background = self.challengeComingSoonBackground;
						break;
					case PanelType.DialoguePurchase:
					case PanelType.Dialogue:
						// Both dialogue types share dpwPopup. Only a DialoguePurchase bring-in
						// fills the purchase row: it binds the button to storeItem and
						// BeginDialoguePurchase and shows the item's description and coin price.
						if (panelType == PanelType.DialoguePurchase && bringIn)
						{
							self.dpwPurchaseObject.SetActive(true);
							self.dpwPurchaseButton.Data = storeItem;
							self.dpwPurchaseButton.SetValueChangedDelegate(self.BeginDialoguePurchase);
							self.dpwPurchaseText.Text = storeItem.descriptionOfItem;
							self.dpwPurchasePrice.Text = storeItem.coinPriceOfItem.ToString();
						}
						panel = self.dpwPopup;
						break;
					case PanelType.Generic:
						panel = self.genericPopup;
						break;
					case PanelType.DealerPurchase:
						panel = self.dealerPurchPopup;
						break;
					case PanelType.AttachPurchase:
						panel = self.attachPurchPopup;
						iconPlacement = self.attachImagePlacement;
						break;
					case PanelType.InviteFriend:
						panel = self.inviteFriendPanel;
						break;
					case PanelType.Purchase:
						panel = self.purchaseConfirmationPanel;
						break;
					case PanelType.Screenshot:
						panel = self.screenshotPopup;
						break;
					case PanelType.ScreenShotConfirm:
						panel = self.screenShotConfirm;
						break;
					case PanelType.SimOptions:
						panel = self.simOptionsPopup;
						break;
					case PanelType.LoginSelection:
						panel = self.loginSelectionPopup;
						background = self.loginPanelBackground;
						break;
					case PanelType.LoginOffline:
						panel = self.loginOffline;
						break;
					case PanelType.LoginViaEmail:
						panel = self.loginViaEmailPopup;
						background = self.loginEmailPanelBackground;
						break;
					case PanelType.LoginViaEmailPassword:
						panel = self.loginViaEmailPasswordPopup;
						background = self.loginEmailPasswordPanelBackground;
						break;
					case PanelType.LoginViaEmailUsername:
						panel = self.loginViaEmailUsernamePopup;
						background = self.loginEmailUsernamePanelBackground;
						break;
					case PanelType.RangeTutorial:
						panel = self.rangeTutorialPopup;
						break;
					case PanelType.RangeTutorialThin:
						panel = self.rangeTutorialPopupThin;
						break;
					case PanelType.SimpleUpgrade:
						panel = self.popup_SU;
						break;
					case PanelType.ChallengeSent:
						panel = self.cspPopup;
						break;
					case PanelType.InviteSent:
						panel = self.ispPopup;
						if (bringIn)
						{
							// The whoosh plays only when the invite-sent popup is brought in,
							// before the one-frame wait, never on dismissal.
							AudioHandler.PlayUISound(AudioHandler.aUIWhoosh);
						}
						break;
					case PanelType.LoginMerge:
						panel = self.loginMergePanel;
						break;
					case PanelType.SpeechBubble:
						panel = self.speechPopup;
						break;
					case PanelType.SimWeapons:
						panel = self.purchaseWeaponSimConfirmation;
						break;
					}
					// panel stays null for any PanelType not listed in the switch, so Dismiss and
					// BringIn need every requested type to be mapped.
					if (!bringIn)
					{
						// Dismissal happens at once in this first step, with no frame wait, and
						// the run ends there, so the icon code below is never reached on this
						// path.
						panel.Dismiss();
						if (background != null)
						{
							background.Dismiss();
						}
						YieldDefault(1);
						return false;
					}
					// Activating the object and then waiting one frame means the panel has been
					// active for a frame before BringIn runs in state 2.
					if (!panel.gameObject.activeSelf)
					{
						panel.gameObject.SetActive(true);
						// YieldDefault yields null, so Unity resumes this enumerator on the next
						// frame, now in state 2.
						return YieldDefault(2);
					}
					YieldDefault(1);
					return false;
				}
				// Icon loading relies on iconPlacement, which only AttachPurchase sets. Any other panel
				// reaching this point with loadIcon true has no placement to parent to.
				if (loadIcon)
				{
					if (self.debugDisplay)
					{
						Debug.Log("Loading Image");
					}
					child = null;
					// Every existing child of the placement is destroyed first, so icons from
					// earlier popups don't stack. Object.Destroy takes effect at the end of the
					// frame, so the old children are still present while the new icon is parented.
					oldIcons = UnityRuntimeServices.GetEnumerator(iconPlacement);
					while (oldIcons.MoveNext())
					{
						object obj = oldIcons.Current;
						// Enumerating a Transform yields its children as object; the coercion
						// covers any element that is not already typed as a Transform.
						child = (!(obj is Transform)) ? ((Transform)RuntimeServices.Coerce(obj, typeof(Transform))) : ((Transform)obj);
						UnityEngine.Object.Destroy(child.gameObject);
						UnityRuntimeServices.Update(oldIcons, child);
					}
					// Resources.Load returns null for a missing path, so iconPath must name an existing
					// prefab under Resources.
					icon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(iconPath));
					// Assigning transform.parent keeps the world position. So localPosition is
					// zeroed afterwards to centre the icon on the placement, and the 0.95 scale
					// shrinks it slightly within it.
					icon.transform.parent = iconPlacement;
					icon.transform.localPosition = new Vector3(0f, 0f, 0f);
					icon.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
					// showIconChildren is always false here, so every child of the icon is hidden. Only the
					// Plus badge, for native magazines, or Ammo_Icon, for ammunition upgrades, is
					// then re-shown.
					if (!showIconChildren)
					{
						iconChildren = UnityRuntimeServices.GetEnumerator(icon.transform);
						while (iconChildren.MoveNext())
						{
							object obj = iconChildren.Current;
							child = (!(obj is Transform)) ? ((Transform)RuntimeServices.Coerce(obj, typeof(Transform))) : ((Transform)obj);
							child.gameObject.SetActive(false);
							UnityRuntimeServices.Update(iconChildren, child);
						}
						// The badge test reads storeItem's type again. An attachment needs at
						// least one entry in additionalTypes for the index to be valid. Only a
						// native magazine re-shows its Plus child, and a missing Plus child is
						// tolerated.
						badgeItemType = storeItem.typeOfItem;
						if (badgeItemType == TypeOfItem.Attachment)
						{
							attachment = storeItem as Attachment;
							if (attachment.attachmentType == AttachmentType.Magazine && attachment.additionalTypes[0] == AttachmentType.Native)
							{
								plusBadge = icon.transform.Find("Plus");
								if (plusBadge)
								{
									plusBadge.gameObject.SetActive(true);
								}
							}
						}
						else if (badgeItemType == TypeOfItem.AttributeUpgrade)
						{
							badgeUpgrade = storeItem as AttributeUpgrade;
							if (badgeUpgrade.upgradeType == UpgradeType.AmmunitionType)
							{
								// Unlike Plus, Ammo_Icon is not null-checked, so every ammunition
								// upgrade icon prefab needs a child of that name.
								icon.transform.Find("Ammo_Icon").gameObject.SetActive(true);
							}
						}
					}
				}
				// This runs in state 2 for every bring-in, with or without an icon. The
				// background, if one is set, comes in after the panel.
				panel.BringIn();
				if (background != null)
				{
					background.BringIn();
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	// Leaves the dealer for the showcase (FadeOutPurgeGenerator)
	public virtual IEnumerator FadeOutPurge()
	{
		// Each call builds a new generator and enumerator, so overlapping runs don't share step
		// state.
		return new FadeOutPurgeGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Fades the menu out and waits mainFadeTime. It then clears the sale weapon, leaves the
	/// dealer, copies the active weapon id to the player, and launches the showcase and menu UI.
	/// One frame later it unloads unused assets.
	/// </summary>
	[Serializable]
	internal sealed class FadeOutPurgeGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class FadeOutPurgeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface self;

			public FadeOutPurgeEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// The sale weapon is cleared before ExitDealer runs.
					if (GlobalControl.SALEWEAPON != null)
					{
						GlobalControl.SALEWEAPON = null;
					}
					self.dealerManager.ExitDealer();
					if (self.debugDisplay)
					{
						Debug.Log("Exiting the dealer now");
					}
					// GlobalControl.ACTIVEWEAPON must be set here, since its id is copied onto the
					// player.
					Player.Instance.activeWeaponID = GlobalControl.ACTIVEWEAPON.weaponID;
					if (GlobalControl.debugDisplay)
					{
						Debug.Log("ExitDealer() - Player save removed here.");
					}
					self.LaunchShowcase();
					self.OpenMenuUI();
					// Deferring the unload by one frame keeps it out of the frame that switches
					// from dealer to showcase.
					return YieldDefault(3);
				case 3:
					Resources.UnloadUnusedAssets();
					YieldDefault(1);
					return false;
				default:
					// The default case is the first step: FadeOut starts, and the dealer exit
					// waits out mainFadeTime.
					self.FadeOut();
					return Yield(2, new WaitForSeconds(self.mainFadeTime));
				}
			}
		}

		internal MenuInterface self;

		public FadeOutPurgeGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FadeOutPurgeEnumerator(self);
		}
	}

	/// <summary>
	/// Takes the player from the menu to the range in timed steps: save the weapon config, end the
	/// tutorial event, wait 1.5 s, fade out, wait mainFadeTime and then loadFadeTime, and load the
	/// first event of ladder_Default_Competition_3. Example: with mainFadeTime 0.5 and loadFadeTime
	/// 1, the load starts 3 s after the first step.
	/// </summary>
	[Serializable]
	internal sealed class PrepareRangeGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class PrepareRangeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface self;

			public PrepareRangeEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.FadeOut(true);
					return Yield(3, new WaitForSeconds(self.mainFadeTime));
				case 3:
					return Yield(4, new WaitForSeconds(self.loadFadeTime));
				case 4:
					// Both globals are set before LoadRange, and the same first ladder event is
					// passed on, so the ladder needs at least one event.
					GlobalControl.CURRENTACTIVEEVENT = Ladders.ladder_Default_Competition_3.ladderEvents[0];
					GlobalControl.CURRENTACTIVELADDER = Ladders.ladder_Default_Competition_3;
					self.LoadRange(Ladders.ladder_Default_Competition_3.ladderEvents[0]);
					self.tutorialHandler.CheckActivation();
					YieldDefault(1);
					return false;
				default:
					self.TabBarHideBack();
					// The config is saved under Config_ plus the active weapon's short name,
					// before any fade starts.
					StorageManager.saveConfig("Config_" + GlobalControl.ACTIVEWEAPON.shortNameOfItem);
					self.tutorialHandler.EndTutorialEvent();
					return Yield(2, new WaitForSeconds(1.5f));
				}
			}
		}

		internal MenuInterface self;

		public PrepareRangeGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PrepareRangeEnumerator(self);
		}
	}

	// A frame after an upgrades tutorial's buy: the back button glows and the step ends
	// (TabBarGlowGenerator)
	public virtual IEnumerator TabBarGlow()
	{
		return new TabBarGlowGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Waits one frame, then checks Button_BuyWithCash. If it carries no HighlightButton and
	/// TUT_FAILCHECK is off, a HighlightButton is added to TB_BackButton and the tutorial event
	/// ends.
	/// </summary>
	[Serializable]
	internal sealed class TabBarGlowGenerator : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class TabBarGlowEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal GameObject button;
			internal HighlightButton highlight;
			internal MenuInterface self;

			public TabBarGlowEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					button = GameObject.Find("Button_BuyWithCash");
					highlight = null;
					if (button)
					{
						highlight = (HighlightButton)button.GetComponent(typeof(HighlightButton));
					}
					// highlight is null both when the buy button is missing and when it has no
					// HighlightButton, so either case leads to the back-button glow. The
					// TB_BackButton lookup isn't checked, so that object must exist on this path.
					if (!highlight && !GlobalControl.TUT_FAILCHECK)
					{
						GameObject.Find("TB_BackButton").AddComponent(typeof(HighlightButton));
						self.tutorialHandler.EndTutorialEvent();
						YieldDefault(1);
					}
					return false;
				default:
					return YieldDefault(2);
				}
			}
		}

		internal MenuInterface self;

		public TabBarGlowGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new TabBarGlowEnumerator(self);
		}
	}

	/// <summary>
	/// Activates snapshotFade before bringing it in, waits 0.1 s, then dismisses it and turns
	/// processing on.
	/// </summary>
	[Serializable]
	internal sealed class PrepareRangeTutorialGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class PrepareRangeTutorialEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuInterface self;

			public PrepareRangeTutorialEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.snapshotFade.Dismiss();
					self.ToggleProcessing(true);
					YieldDefault(1);
					return false;
				default:
					self.snapshotFade.gameObject.SetActive(true);
					self.snapshotFade.BringIn();
					return Yield(2, new WaitForSeconds(0.1f));
				}
			}
		}

		internal MenuInterface self;

		public PrepareRangeTutorialGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PrepareRangeTutorialEnumerator(self);
		}
	}

	/// <summary>
	/// After 0.7 s, plays the stage result. A pass whitens both heat buttons, plays the spark and
	/// coin sound, and fades the heat colours to scCCol. A fail plays the dust effect and the
	/// stage-failed announcement. 2.4 s later ResetStageComplete runs. After another 0.3 s the
	/// effect is stopped and cleared and newDel is called, 3.4 s after the first step.
	/// </summary>
	[Serializable]
	internal sealed class TutorialPanStageGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class TutorialPanStageEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal bool isPass;
			internal ICallable newDel;
			internal MenuInterface self;

			public TutorialPanStageEnumerator(bool isPass, ICallable newDel, MenuInterface self_)
			{
				this.isPass = isPass;
				this.newDel = newDel;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (isPass)
					{
						self.scHeatLeft.SetColor(Color.white);
						self.scHeatRight.SetColor(Color.white);
						self.scSpark.Play();
					}
					else
					{
						self.scDusty.Play();
					}
					if (isPass)
					{
						AudioHandler.PlayUISound(AudioHandler.aUICoinExplosion);
					}
					else
					{
						AudioHandler.LoadAnnounce(Announcement.StageFailed);
					}
					if (isPass)
					{
						// The two colour lerps run as separate coroutines that this one doesn't
						// wait for. Their 1.8 s fits inside the 2.4 s wait, so they finish before
						// ResetStageComplete.
						self.StartCoroutine_Auto(self.LerpUIButtonColour(self.scHeatLeft, Color.white, self.scCCol, 1.8f));
						self.StartCoroutine_Auto(self.LerpUIButtonColour(self.scHeatRight, Color.white, self.scCCol, 1.8f));
					}
					return Yield(3, new WaitForSeconds(2.4f));
				case 3:
					self.ResetStageComplete();
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					if (isPass)
					{
						self.scSpark.Stop();
						self.scSpark.Clear();
					}
					else
					{
						self.scDusty.Stop();
						self.scDusty.Clear();
					}
					// newDel may be null. The callback is then skipped, but the effects are still
					// stopped and cleared first.
					if (newDel != null)
					{
						newDel.Call(new object[0]);
					}
					YieldDefault(1);
					return false;
				default:
					return Yield(2, new WaitForSeconds(0.7f));
				}
			}
		}

		/// <summary>
		/// The generator keeps the arguments and passes them to each enumerator it creates.
		/// </summary>
		internal bool isPass;

		internal ICallable newDel;

		internal MenuInterface self;

		public TutorialPanStageGenerator(bool isPass, ICallable newDel, MenuInterface self_)
		{
			this.isPass = isPass;
			this.newDel = newDel;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new TutorialPanStageEnumerator(isPass, newDel, self);
		}
	}

	/// <summary>
	/// Switches a menu showcase from Photo or Animated mode to Lobby, waits 0.2 s, then adds a
	/// HighlightButton to the object found under the literal name, if it exists. Outside menu mode,
	/// in other showcase modes, or with no handler, it ends at once and highlights nothing.
	/// </summary>
	[Serializable]
	internal sealed class LobbyHighlightGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class LobbyHighlightEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameObject target;
			internal MenuInterface self;

			public LobbyHighlightEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					target = GameObject.Find("objectName");
					if (target)
					{
						target.AddComponent(typeof(HighlightButton));
					}
					YieldDefault(1);
					return false;
				default:
					if (GlobalControl.CURRENTGAMEMODE == GameMode.Menu && (GlobalControl.SHOWCASEMODE == ShowcaseMode.Photo || GlobalControl.SHOWCASEMODE == ShowcaseMode.Animated) && self.showcaseHandler)
					{
						self.showcaseHandler.ChangeShowcaseMode(ShowcaseMode.Lobby);
						return Yield(2, new WaitForSeconds(0.2f));
					}
					YieldDefault(1);
					return false;
				}
			}
		}

		internal MenuInterface self;

		public LobbyHighlightGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LobbyHighlightEnumerator(self);
		}
	}

	/// <summary>
	/// Shows the zFlasher button in opaque white and fades it to transparent white over 0.8 s, then
	/// hides it.
	/// </summary>
	[Serializable]
	internal sealed class ZoomFlashGenerator : GenericGenerator<Coroutine>
	{
		[Serializable]
		internal sealed class ZoomFlashEnumerator : GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal GameObject zFlashFind;
			internal MenuInterface self;

			public ZoomFlashEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.zFlasher.Hide(true);
					YieldDefault(1);
					return false;
				default:
					// The button reference is cached on MenuInterface, so the name lookup runs
					// only while it is missing. If it still can't be found, the flash ends at once
					// without showing anything.
					if (!self.zFlasher)
					{
						zFlashFind = GameObject.Find("RSUI_HPFLASH");
						if (zFlashFind)
						{
							self.zFlasher = (UIButton)zFlashFind.GetComponent(typeof(UIButton));
						}
						if (!self.zFlasher)
						{
							return false;
						}
					}
					self.zFlasher.Hide(false);
					self.zFlasher.SetColor(Color.white);
					// The yielded value is the lerp's own Coroutine, so Unity resumes this one in
					// state 2 only after the 0.8 s fade has finished.
					return Yield(2, self.StartCoroutine_Auto(self.LerpUIButtonColour(self.zFlasher, Color.white, new Color(1f, 1f, 1f, 0f), 0.8f)));
				}
			}
		}

		internal MenuInterface self;

		public ZoomFlashGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ZoomFlashEnumerator(self);
		}
	}

	/// <summary>
	/// Waits one frame, then runs CheckDailyRewards.
	/// </summary>
	[Serializable]
	internal sealed class TutorialItemBundleGenerator : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class TutorialItemBundleEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal MenuInterface self;

			public TutorialItemBundleEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.CheckDailyRewards();
					YieldDefault(1);
					return false;
				default:
					return YieldDefault(2);
				}
			}
		}

		internal MenuInterface self;

		public TutorialItemBundleGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new TutorialItemBundleEnumerator(self);
		}
	}

	public virtual IEnumerator CheckAppLaunchDailyRewards()
	{
		return new CheckAppLaunchDailyRewardsGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Polls once per frame until serverTime is known. It then compares the last reward day with
	/// the server day to grant the next stage, restart after a gap, or grant nothing on the same
	/// day.
	/// </summary>
	[Serializable]
	internal sealed class CheckAppLaunchDailyRewardsGenerator : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class CheckAppLaunchDailyRewardsEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DateTime pastDay;
			internal int pastStage;
			internal bool isNew;
			internal MenuInterface self;

			public CheckAppLaunchDailyRewardsEnumerator(MenuInterface self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				// MinValue means the server time isn't known yet. The yield leaves _state at 2,
				// not 1, so the same checks run again next frame.
				if (self.serverTime == DateTime.MinValue)
				{
					return YieldDefault(2);
				}
				// MaxValue ends the check with no reward.
				if (self.serverTime != DateTime.MaxValue)
				{
					// Before the tutorial ends, serverTime is reset to MinValue and the run stops,
					// so a later run of this check waits for a fresh server time.
					if (!self.tutorialHandler.IsTutorialEnded())
					{
						self.serverTime = DateTime.MinValue;
						return false;
					}
					pastDay = default(DateTime);
					pastStage = default(int);
					isNew = false;
					// With no stored time the player counts as new. pastDay then stays
					// default(DateTime), and the isNew flag, not the date test, picks the reward
					// branch.
					if (Player.Instance.extraData.Contains("dailyRewardLastTime"))
					{
						pastDay = (DateTime)Player.Instance.extraData["dailyRewardLastTime"];
					}
					else
					{
						isNew = true;
					}
					if (Player.Instance.extraData.Contains("dailyRewardLastStage"))
					{
						pastStage = RuntimeServices.UnboxInt32(Player.Instance.extraData["dailyRewardLastStage"]);
					}
					else
					{
						pastStage = 0;
					}
					if (self.debugDisplay)
					{
						Debug.Log("Last Check Day: " + pastDay.Date + " Now Day: " + self.serverTime.Date + " Is New: " + isNew);
					}
					// Dates are compared without time of day. Example: last claim on day D with
					// stored stage 4 and server day D+1 gives stage 4 % 5 + 1 = 5. Stage 5 wraps
					// to 1, and a new player with no stage gets 1. A server day of D makes both
					// tests false and grants nothing.
					if (pastDay.Date.AddDays(1.0) == self.serverTime.Date || isNew)
					{
						self.EarnDailyReward(pastStage % 5 + 1);
					}
					else if (pastDay.Date.AddDays(1.0) < self.serverTime.Date)
					{
						// With a gap of more than one day, for example last claim D and server day
						// D+3, the failDay variant starts as a separate coroutine. It gets stage
						// 1, and the stored stage is passed as failStage.
						self.StartCoroutine_Auto(self.EarnDailyReward(1, true, pastStage));
					}
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MenuInterface self;

		public CheckAppLaunchDailyRewardsGenerator(MenuInterface self_)
		{
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CheckAppLaunchDailyRewardsEnumerator(self);
		}
	}

	// Shows the daily reward popup for a stage; failDay marks a missed day at failStage (EarnDailyRewardGenerator)
	public virtual IEnumerator EarnDailyReward(int stage, bool failDay, int failStage)
	{
		// Each call builds a new generator holding the three arguments, and that generator hands
		// them to a fresh enumerator.
		return new EarnDailyRewardGenerator(stage, failDay, failStage, this).GetEnumerator();
	}

	[Serializable]
	internal sealed partial class EarnDailyRewardGenerator : GenericGenerator<object>
	{
		[Serializable]
		internal sealed partial class EarnDailyRewardEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int slot;

			internal int stage;

			internal bool failDay;

			internal int failStage;

			internal MenuInterface self;

			/// <summary>
			/// The enumerator takes its own copies of the generator's arguments, so changing them
			/// during a run leaves the generator's values untouched.
			/// </summary>
			public EarnDailyRewardEnumerator(int stage, bool failDay, int failStage, MenuInterface self_)
			{
				this.stage = stage;
				this.failDay = failDay;
				this.failStage = failStage;
				self = self_;
			}
		}

		internal int stage;

		internal bool failDay;

		internal int failStage;

		internal MenuInterface self;

		public EarnDailyRewardGenerator(int stage, bool failDay, int failStage, MenuInterface self_)
		{
			this.stage = stage;
			this.failDay = failDay;
			this.failStage = failStage;
			self = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new EarnDailyRewardEnumerator(stage, failDay, failStage, self);
		}
	}
}
