/*
 * Builds and drives the simple upgrades screen for the active weapon. GenerateUpgradeList gathers
 * unbought items into six category lists, sorts four of them by price, creates a hidden generic
 * icon, and then calls CreateUpgradePanels once per list. Each StoreItem array therefore gets an
 * icon array of the same length, with matching indexes. toggleSimpleSelection and
 * DisplayPanelForMode switch the shown category through the shared fields activeUpgradeMode,
 * activeIconList, activeUpgradeList and activeIconIndex, saving and restoring an index per list,
 * while DisplaySimpleUpgradeItem jumps to the list and index that hold a given item. When a list
 * has nothing to show, LockUpgradeScreen replaces the purchase controls with a no-upgrades
 * message.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class MenuInterface : MonoBehaviour
{
    /// <summary>
    /// Returns one icon slot per item of the chosen sorted list, in the same order, so one index
    /// picks the same upgrade in both the icon array and the StoreItem array. listType must be one
    /// of the six lists handled by the switch, and GenerateUpgradeList must already have filled
    /// that list and built genericIcon. A slot stays null when its prefab fails to load. Attribute
    /// upgrades other than ammunition share the single genericIcon object instead of getting their
    /// own copy.
    /// </summary>
    public virtual GameObject[] CreateUpgradePanels(UpgradeList listType)
    {
        StoreItem[] upgradeArray = null;
        switch (listType)
        {
            case UpgradeList.Stability:
                upgradeArray = sortedStabilityUpgrades;
                break;
            case UpgradeList.Capacity:
                upgradeArray = sortedCapacityUpgrades;
                break;
            case UpgradeList.OperationSpeed:
                upgradeArray = sortedOpSpeedUpgrades;
                break;
            case UpgradeList.DPS:
                upgradeArray = sortedDpsUpgrades;
                break;
            case UpgradeList.Accuracy:
                upgradeArray = sortedAccUpgrades;
                break;
            case UpgradeList.Essential:
                upgradeArray = sortedEssentialUpgrades;
                break;

        }

        // count moves on for every item, whether or not an icon was made, so slot positions never
        // drift from item positions.
        GameObject[] outputArray = new GameObject[upgradeArray.Length];
        int count = 0;

        // The cartridge label selects the native magazine icon set. It uses the same weapon
        // grouping as GenerateUpgradeList uses for nativeMagazineUpgrades: SMG and Pistol use
        // 9x19, Shotgun uses 12G, and every other weapon type keeps 556.
        string cartridgeType = "556";
        switch (GlobalControl.ACTIVEWEAPON.weaponType)
        {
            case WeaponType.SMG:
            case WeaponType.Pistol:
                cartridgeType = "9x19";
                break;
            case WeaponType.Shotgun:
                cartridgeType = "12G";
                break;
        }

        foreach (StoreItem thisItem in upgradeArray)
        {
            GameObject iconTemplate = null;
            string iconPath = null;
            GameObject iconObject = null;
            Transform iconTransform = null;

            // iconCreated marks an icon made for this item alone; only such icons get the
            // parenting and reset steps after the switch.
            bool iconCreated = false;
            string iconName = string.Empty;

            // Item types other than the three cases fall through with iconCreated false and leave
            // their slot null.
            switch (thisItem.typeOfItem)
            {
                case TypeOfItem.Attachment:
                    Attachment itemAsAttachment = thisItem as Attachment;

                    //Adjust Native Magazine naming to fit descriptions
                    if (itemAsAttachment.attachmentType == AttachmentType.Magazine && itemAsAttachment.additionalTypes[0] == AttachmentType.Native)
                    {
                        // Native magazine short names are "NativeMag" followed by a whole number,
                        // since int.Parse throws on anything else. That offset is added to the
                        // current weapon's native capacity, so a capacity of 30 and "NativeMag2"
                        // give "32 Round Magazine".
                        int nativeOffset = int.Parse(itemAsAttachment.shortNameOfItem.Replace("NativeMag", string.Empty).ToString());
                        SimWeaponManager currentWeapon = GameObject.FindWithTag("LocalControl").GetComponent(typeof(SimWeaponManager)) as SimWeaponManager;

                        // The name is written back onto the shared item, so it reflects whichever
                        // weapon was active when the panels were last built.
                        itemAsAttachment.nameOfItem = (currentWeapon.GetNativeMagazineCapacity() + nativeOffset) + " Round Magazine";

                        // Splitting on "NativeMag"[8], the character 'g', separates the number
                        // from the prefix. "NativeMag2" gives the parts "NativeMa" and "2", and
                        // for a Shotgun the path ends in "AttachmentIcon-NativePlus_12G_2".
                        string[] iconDataParts = itemAsAttachment.shortNameOfItem.Split("NativeMag"[8]);
                        iconPath = "Icons/AttachmentRibbon/AttachmentIcon-NativePlus_" + cartridgeType + "_" + iconDataParts[1];
                        iconName = (currentWeapon.GetNativeMagazineCapacity() + nativeOffset) + " Round Magazine";

                    }
                    else
                    {
                        iconName = thisItem.nameOfItem;
                        iconPath = "Icons/AttachmentRibbon/AttachmentIcon-" + thisItem.shortNameOfItem;
                    }

                    // Resources.Load returns null for a missing path, and the as cast yields null
                    // for an asset that is not a GameObject; in either case no icon is made.
                    iconTemplate = Resources.Load(iconPath) as GameObject;

                    if (iconTemplate)
                    {
                        // Each new icon is deactivated right away, so no icon of a freshly built
                        // list is visible until something activates it.
                        iconObject = GameObject.Instantiate(iconTemplate, iconRoot.position, Quaternion.identity) as GameObject;
                        outputArray[count] = iconObject;
                        iconCreated = true;
                        iconObject.SetActive(false);
                    }

                    break;

                case TypeOfItem.UpgradeAttachment:
                    UpgradeAttachment itemAsUAttachment = thisItem as UpgradeAttachment;
                    iconName = thisItem.nameOfItem;
                    iconPath = "Icons/UpgradeRibbon/UpgradeIcon-" + thisItem.shortNameOfItem;

                    iconTemplate = Resources.Load(iconPath) as GameObject;

                    if (iconTemplate)
                    {
                        iconObject = GameObject.Instantiate(iconTemplate, iconRoot.position, Quaternion.identity) as GameObject;
                        outputArray[count] = iconObject;
                        iconCreated = true;
                        iconObject.SetActive(false);
                    }
                    break;

                case TypeOfItem.AttributeUpgrade:
                    AttributeUpgrade itemAsAttribUpgrade = thisItem as AttributeUpgrade;

                    if (itemAsAttribUpgrade.upgradeType == UpgradeType.AmmunitionType)
                    {
                        iconName = thisItem.nameOfItem;
                        iconPath = "Icons/UpgradeRibbon/UpgradeIcon-Ammo_" + itemAsAttribUpgrade.shortNameOfItem;

                        iconTemplate = Resources.Load(iconPath) as GameObject;

                        if (iconTemplate)
                        {
                            iconObject = GameObject.Instantiate(iconTemplate, iconRoot.position, Quaternion.identity) as GameObject;
                            outputArray[count] = iconObject;
                            iconCreated = true;
                            iconObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Attribute upgrades other than ammunition get a reference to the one
                        // shared genericIcon, which is why GenerateUpgradeList creates it before
                        // building panels. iconCreated stays false, so that shared object is not
                        // re-parented or reset here.
                        outputArray[count] = genericIcon;
                    }

                    break;
            }

            if (iconCreated)
            {
                // The icon was created at iconRoot's world position, and setting the parent keeps
                // that world position, so its local position comes out at zero. Then only z is
                // set, to -0.05, to move it slightly off the root plane.
                iconTransform = iconObject.transform;

                iconTransform.parent = iconRoot;
                float zOffset = -0.05f;

                Vector3 iconPosition = iconTransform.localPosition;
                iconPosition.z = zOffset;
                iconTransform.localPosition = iconPosition;


                (iconTransform.Find("control_text").GetComponent(typeof(SpriteText)) as SpriteText).Text = string.Empty;
                // Every loaded prefab is expected to have children with these names and a
                // UIListItem component. All three overlays start hidden and dragging is turned
                // off.
                iconTransform.Find("Locked_Overlay").gameObject.SetActive(false);
                iconTransform.Find("Purchase_Overlay").gameObject.SetActive(false);
                iconTransform.Find("Selected_Overlay").gameObject.SetActive(false);

                (iconTransform.GetComponent(typeof(UIListItem)) as UIListItem).isDraggable = false;

            }

            count++;
        }

        return outputArray;
    }

    /// <summary>
    /// Rebuilds all six sorted upgrade lists and their icon arrays for the active weapon. The order
    /// matters. Prices are reset and recalculated before anything is sorted by price. The lists are
    /// sorted and converted before panels are built from them. genericIcon and the training overlay
    /// fields are set up before CreateUpgradePanels and LockUpgradeScreen use them. Items enter a
    /// list only while their itemPurchaseStatus for activeWeaponID passes a test, and the exact
    /// test differs between groups.
    /// </summary>
    public virtual void GenerateUpgradeList()
    {
        // UnityScript Arrays grow as items are added; they are converted to StoreItem[] once all
        // adding and sorting is done.
        Array sortingStabilityUpgrades = new Array();
        Array sortingCapacityUpgrades = new Array();
        Array sortingOpSpeedUpgrades = new Array();
        Array sortingDpsUpgrades = new Array();
        Array sortingAccUpgrades = new Array();
        Array sortingEssentialUpgrades = new Array();

        // The native magazine set follows the cartridge grouping in CreateUpgradePanels, so icon
        // paths and magazine items agree for each weapon type.
        switch (GlobalControl.ACTIVEWEAPON.weaponType)
        {
            case WeaponType.SMG:
            case WeaponType.Pistol:
                nativeMagazineUpgrades = GlobalControl.NATIVEMAGAZINES9X19;
                break;
            case WeaponType.Shotgun:
                nativeMagazineUpgrades = GlobalControl.NATIVEMAGAZINESSLUG;
                break;
            default:
                nativeMagazineUpgrades = GlobalControl.NATIVEMAGAZINES556;
                break;
        }

        globalControl.ResetAmmoPrices();
        globalControl.ResetNativeMagazinePrices();
        globalControl.ResetTrainingPrices();

        // Native magazine prices depend on the set just chosen. Ammunition prices depend on the
        // owned level of the ammunition bundle for this weapon, read at that bundle's
        // indexReference.
        globalControl.RecalculateNativeMagazinePrices(nativeMagazineUpgrades, activeWeaponID);

        //Get array data for active weapon
        int[] ammoOwnershipArray = GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID];
        //Update Prices for ammuntion types
        globalControl.RecalculateAmmoPrices(ammoOwnershipArray[GlobalControl.upgradeBundle_Ammuntion.indexReference]);
        globalControl.RecalculateTrainingPrices(activeWeaponID);

        Array compatibilityArray = new Array();
        StoreItem cacheItem;
        // upItem and foreItem stay null unless their search below finds something, and they are
        // used later only when the matching availability flag is set.
        StoreItem upItem = null;
        StoreItem foreItem = null;
        int i;

        #region Generate Available Upgrades
        #region Handle item upgrades
        // Runs only while the weapon cannot take a scope. If any item compatible with the Up rail
        // has a status below 1, the whole array is sorted by coin price and its first entry is
        // taken. upItem is therefore the cheapest compatible item, which need not be the one that
        // passed the status test.
        if (!canAttachScope)
        {
            compatibilityArray = simGUI.GetCompatibleUpgradesForDirection(Direction.Up);
            if (compatibilityArray.length > 0)
            {
                for (i = 0; i < compatibilityArray.length; i++)
                {
                    cacheItem = compatibilityArray[i] as StoreItem;
                    if (cacheItem.itemPurchaseStatus[activeWeaponID] < 1)
                    {
                        scopeUpgradeAvailable = true;
                        compatibilityArray = SortArrayByPrice(compatibilityArray);
                        upItem = compatibilityArray[0] as StoreItem;
                        scopeUpgrade = compatibilityArray[0] as StoreItem;
                    }
                }
            }
        }

        // Makes the same choice for the Down rail: foreItem becomes the cheapest compatible item
        // once any of them has a status below 1.
        if (!canAttachFore)
        {
            compatibilityArray = simGUI.GetCompatibleUpgradesForDirection(Direction.Down);
            if (compatibilityArray.length > 0)
            {
                for (i = 0; i < compatibilityArray.length; i++)
                {
                    cacheItem = compatibilityArray[i] as StoreItem;
                    if (cacheItem.itemPurchaseStatus[activeWeaponID] < 1)
                    {
                        foreUpgradeAvailable = true;
                        compatibilityArray = SortArrayByPrice(compatibilityArray);
                        foreItem = compatibilityArray[0] as StoreItem;
                        foreUpgrade = compatibilityArray[0] as StoreItem;
                    }
                }
            }
        }
        #endregion

        #region Add attachments handled by Upgrades
        //Groups natives with attachments
        Attachment[] mixedMagazines = (Attachment[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(Attachment), GlobalControl.AVAILABLEATTACHMENTS, nativeMagazineUpgrades);
        // Capacity gets only magazines from the combined attachment and native magazine set. Each
        // must have a status greater than -1 and less than 1, and the weapon must be able to take
        // a magazine.
        for (i = 0; i < mixedMagazines.Length; i++)
        {
            Attachment thisMag = mixedMagazines[i];
            cacheItem = thisMag;
            if (cacheItem.itemPurchaseStatus[activeWeaponID] > -1 && cacheItem.itemPurchaseStatus[activeWeaponID] < 1)
            {
                switch (thisMag.attachmentType)
                {
                    case AttachmentType.Magazine:
                        if (canAttachMag)
                            sortingCapacityUpgrades.Add(cacheItem);
                        break;
                }
            }
        }

        #endregion

        #region Attribute Upgrades
        int count = 0;

        //Create Local instance of Ownership Array
        int[] ownershipArray = GlobalControl.ATTRIBUTEUPGRADEOWNERSHIP[activeWeaponID];

        //Create Local Instances of these saftey critical variables to save us some typeing in each iteration
        int ownedUpgradeLevel = 0;
        int upgradeCount = 0;
        AttributeUpgrade tempAttribute = null;

        // A bundle not marked -1 contributes every level from the owned one to its last: with
        // owned level 1 and four upgrades, entries 1, 2 and 3 are added. The -1 test reads
        // ownershipArray at the loop position count, while the owned level is read at
        // bundle.indexReference. Upgrade types other than the four cases below are not added in
        // this loop.
        foreach (UpgradeBundle bundle in GlobalControl.UPGRADEBUNDLES)
        {
            if (ownershipArray[count] > -1)
            {
                ownedUpgradeLevel = ownershipArray[bundle.indexReference];
                // An owned level equal to or above the bundle length means every level is bought,
                // and nothing is added.
                if (ownedUpgradeLevel < bundle.upgrades.Length)
                {
                    upgradeCount = ownedUpgradeLevel;
                    for (; upgradeCount < bundle.upgrades.Length; upgradeCount++)
                    {
                        tempAttribute = bundle.upgrades[upgradeCount];

                        switch (tempAttribute.upgradeType)
                        {
                            case UpgradeType.AmmunitionType:
                                sortingDpsUpgrades.Add(tempAttribute);
                                break;
                            case UpgradeType.ReloadSpeed:
                            case UpgradeType.SightingSpeed:
                                sortingOpSpeedUpgrades.Add(tempAttribute);
                                break;
                            case UpgradeType.Accuracy:
                                sortingAccUpgrades.Add(tempAttribute);
                                break;
                        }
                    }
                }
            }
            count++;
        }
        #endregion
        #region Simple Upgrades
        // Scope path items are listed once the weapon can take a scope or a scope item was found
        // above, and only those with status exactly 0. The stability and essential paths use the
        // same pattern with their own conditions.
        if (canAttachScope || scopeUpgradeAvailable)
        {
            foreach (StoreItem item in GlobalControl.SIMPLEUPGRADE_SCOPEPATH)
            {
                if (item.itemPurchaseStatus[activeWeaponID] == 0)
                    sortingAccUpgrades.Add(item);
            }
        }

        if (canAttachFore || foreUpgradeAvailable)
        {
            foreach (StoreItem item in GlobalControl.SIMPLEUPGRADE_STABPATH)
            {
                if (item.itemPurchaseStatus[activeWeaponID] == 0)
                    sortingStabilityUpgrades.Add(item);
            }
        }

        if (canAttachFore || canAttachScope || foreUpgradeAvailable || scopeUpgradeAvailable)
        {
            foreach (StoreItem item in GlobalControl.SIMPLEUPGRADE_ESSENTIALPATH)
            {
                if (item.itemPurchaseStatus[activeWeaponID] == 0)
                    sortingEssentialUpgrades.Add(item);
            }
        }

        // The suppressor is offered when SearchForRailDirection reports a Barrel rail and the
        // suppressor's status is 0. The first compatible stock is offered while its status is
        // below 1.
        if (simGUI.SearchForRailDirection(Direction.Barrel, false))
        {
            cacheItem = GlobalControl.attachment_SMGSuppressor;
            if (((cacheItem)).itemPurchaseStatus[activeWeaponID] == 0)
                sortingStabilityUpgrades.Add(GlobalControl.attachment_SMGSuppressor);
        }

        if (simGUI.compatibleStocks.Length > 0)
        {
            cacheItem = simGUI.compatibleStocks[0];
            if (cacheItem.itemPurchaseStatus[activeWeaponID] < 1)
                sortingStabilityUpgrades.Add(cacheItem);
        }

        #endregion
        #endregion

        #region Build Simple Upgrade List

        #region Currency Sub-Upgrade Sorting

        #region Capacity Sorting
        // Capacity, DPS and essential lists are sorted by coin price, and operation speed by
        // priceOfItem through the PrizeMoney currency. Accuracy and stability are never sorted and
        // keep the order in which items were added.
        sortingCapacityUpgrades = SortArrayByPrice(sortingCapacityUpgrades);
        #endregion

        #region DPS Sorting
        sortingDpsUpgrades = SortArrayByPrice(sortingDpsUpgrades);
        #endregion

        #region Operating Speed Sorting
        sortingOpSpeedUpgrades = SortArrayByPrice(sortingOpSpeedUpgrades, CurrencyType.PrizeMoney);
        #endregion

        #region Essneital Sorting
        sortingEssentialUpgrades = SortArrayByPrice(sortingEssentialUpgrades);

        // Each Unshift puts its item at the front after sorting. When both apply, foreItem ends up
        // first and upItem second, ahead of the cheapest-first remainder.
        if (scopeUpgradeAvailable)
            sortingEssentialUpgrades.Unshift(upItem);

        if (foreUpgradeAvailable)
            sortingEssentialUpgrades.Unshift(foreItem);
        #endregion
        #endregion

        #region Move Weapon Mastery to Accuracy
        // Mastery levels are appended after the operation speed sort. They stay at the end in
        // bundle order, starting from the owned level; a bundle marked -1 is not available and
        // adds none, as in the bundle loop above.
        int masteryLevel = ownershipArray[GlobalControl.upgradeBundle_Mastery.indexReference];

        for (; masteryLevel > -1 && masteryLevel < GlobalControl.upgradeBundle_Mastery.upgrades.Length; masteryLevel++)
        {
            tempAttribute = GlobalControl.upgradeBundle_Mastery.upgrades[masteryLevel];
            sortingOpSpeedUpgrades.Add(tempAttribute);
        }
        #endregion

        // ToBuiltin with typeof(StoreItem) produces the typed arrays that CreateUpgradePanels,
        // DisplaySimpleUpgradeItem and DisplayPanelForMode index.
        sortedAccUpgrades = sortingAccUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        sortedCapacityUpgrades = sortingCapacityUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        sortedDpsUpgrades = sortingDpsUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        sortedOpSpeedUpgrades = sortingOpSpeedUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        sortedStabilityUpgrades = sortingStabilityUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        sortedEssentialUpgrades = sortingEssentialUpgrades.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        #endregion

        #region Generate Generic Icon
        //Build A Generic Icon for use with Error Display
        genericIcon = GameObject.Instantiate(Resources.Load("Icons/UpgradeRibbon/UpgradeIcon-Generic"), iconRoot.position, Quaternion.identity) as GameObject;
        // The generic prefab has its text fields emptied, its overlays hidden and its level label
        // turned off. It is then parented to iconRoot like the item icons.
        Transform genericIconTransform = genericIcon.transform;
        (genericIconTransform.Find("control_text").gameObject.GetComponent(typeof(SpriteText)) as SpriteText).text = string.Empty;

        genericIconTransform.Find("type_text").gameObject.SetActive(false);
        genericIconTransform.Find("Selected_Overlay").gameObject.SetActive(false);
        genericIconTransform.Find("Locked_Overlay").gameObject.SetActive(false);
        genericIconTransform.Find("Purchase_Overlay").gameObject.SetActive(false);

        (genericIconTransform.Find("level_text").gameObject.GetComponent(typeof(SpriteText)) as SpriteText).text = string.Empty;
        (genericIconTransform.Find("level_text").gameObject.GetComponent(typeof(Renderer)) as Renderer).enabled = false;


        genericIconTransform.parent = iconRoot;

        // genericIconTransform is reused to point at the Training_Overlay child. The button and
        // three text fields found under it fill trainingOverlay, trainingDescription,
        // titleDescription and trainingPercentage, which LockUpgradeScreen later reads.
        genericIconTransform = genericIconTransform.Find("Training_Overlay");
        genericIconTransform.Find("darkening").gameObject.SetActive(false);
        genericIconTransform.Find("yellow_bar").gameObject.SetActive(false);

        trainingOverlay = genericIconTransform.GetComponent(typeof(UIButton)) as UIButton;
        trainingDescription = trainingOverlay.gameObject.transform.Find("Training_DescriptionText").GetComponent(typeof(SpriteText)) as SpriteText;
        titleDescription = trainingOverlay.gameObject.transform.Find("Title_Detail").GetComponent(typeof(SpriteText)) as SpriteText;
        trainingPercentage = trainingOverlay.gameObject.transform.Find("Training_PercentageText").GetComponent(typeof(SpriteText)) as SpriteText;

        // genericIcon is left inactive; the panels built next hold references to it.
        genericIcon.SetActive(false);
        #endregion

        // Panels are built last, after every sorted list and genericIcon exist, so each icon array
        // matches its list in length and order.
        stabilityIcons = CreateUpgradePanels(UpgradeList.Stability);
        capacityIcons = CreateUpgradePanels(UpgradeList.Capacity);
        opSpeedIcons = CreateUpgradePanels(UpgradeList.OperationSpeed);
        dpsIcons = CreateUpgradePanels(UpgradeList.DPS);
        accIcons = CreateUpgradePanels(UpgradeList.Accuracy);
        essentialIcons = CreateUpgradePanels(UpgradeList.Essential);
    }

    /// <summary>
    /// Moves the screen to the list and index holding storeItem, matching by reference. If the item
    /// itself is absent, the first item of the same kind met during the search is used instead. For
    /// attachments that means the same attachmentType; for upgrade attachments any upgrade
    /// attachment counts; attribute upgrades have no fallback. If neither is found, the screen is
    /// left as it was.
    /// </summary>
    public virtual void DisplaySimpleUpgradeItem(StoreItem storeItem)
    {
        if (debugDisplay)
            Debug.Log("storeItem = " + storeItem.shortNameOfItem);

        StoreItem comparisonItem = null;
        Attachment targetAttachment = null;
        Attachment comparisonAttachment = null;

        if (storeItem.typeOfItem == TypeOfItem.Attachment)
            targetAttachment = storeItem as Attachment;

        bool matchFound = false;
        int panelCount = 0;
        UpgradeList matchedType = UpgradeList.None;
        int matchInt = 0;

        bool processedContingencyItem = false;
        int contCount = 0;
        UpgradeList contType = UpgradeList.None;

        // The search casts the values 6 down to 1 to UpgradeList and relies on them being the six
        // lists in the switch. This order decides which list wins when an item appears twice, and
        // which fallback is met first.
        for (int listCount = 6; listCount > 0; listCount--)
        {
            UpgradeList currentList = (UpgradeList)listCount;
            StoreItem[] activeList = null;

            switch (currentList)
            {
                case UpgradeList.Stability:
                    activeList = sortedStabilityUpgrades;
                    break;
                case UpgradeList.Capacity:
                    activeList = sortedCapacityUpgrades;
                    break;
                case UpgradeList.OperationSpeed:
                    activeList = sortedOpSpeedUpgrades;
                    break;
                case UpgradeList.DPS:
                    activeList = sortedDpsUpgrades;
                    break;
                case UpgradeList.Accuracy:
                    activeList = sortedAccUpgrades;
                    break;
                case UpgradeList.Essential:
                    activeList = sortedEssentialUpgrades;
                    break;
            }



            panelCount = 0;
            // On an exact match the inner break runs before panelCount++, so panelCount keeps the
            // matched index for use after both loops.
            for (; panelCount < activeList.Length; panelCount++)
            {
                comparisonItem = activeList[panelCount];

                if (storeItem == comparisonItem)
                {
                    matchFound = true;
                    matchedType = currentList;
                }
                else if (processedContingencyItem != true
                    && comparisonItem.typeOfItem == storeItem.typeOfItem)
                {
                    // Only the first same-kind item is remembered, because
                    // processedContingencyItem blocks every later one; contCount and contType
                    // record where it was found.
                    switch (storeItem.typeOfItem)
                    {
                        case TypeOfItem.Attachment:
                            comparisonAttachment = comparisonItem as Attachment;

                            if (targetAttachment.attachmentType == comparisonAttachment.attachmentType)
                            {
                                processedContingencyItem = true;
                                contCount = panelCount;
                                contType = currentList;
                            }
                            break;
                        case TypeOfItem.UpgradeAttachment:
                            processedContingencyItem = true;
                            contCount = panelCount;
                            contType = currentList;
                            break;
                    }
                }


                if (matchFound)
                    break;
            }
            if (matchFound)
                break;
        }


        //Assign used item so it can be locked down if the player has it
        if (matchFound == false)
        {
            // The fallback's list and index stand in for a match, so the code below treats both
            // cases alike.
            if (processedContingencyItem == true)
            {
                if (debugDisplay)
                    Debug.Log("Did not find specified item, reverting to contingency!");

                matchedType = contType;
                panelCount = contCount;
                matchFound = true;
            }
        }

        if (matchFound)
        {
            // Switching lists first, then hiding the icon at the old index, means the hidden icon
            // belongs to the list just switched to. While the training popup is open the toggle
            // only closes it and the list stays, so the matched index is not applied to it.
            toggleSimpleSelection((int)matchedType);
            if (activeUpgradeMode != matchedType)
                return;
            if (activeIconList[activeIconIndex])
                activeIconList[activeIconIndex].SetActive(false);
            // toggleSimpleSelection has already refreshed the display once at the list's restored
            // index; this sets the matched index and refreshes again.
            activeIconIndex = panelCount;

            if (debugDisplay)
                Debug.Log("Active index is now " + panelCount);

            updateSimpleUpgradesInformation();
        }
    }

    /// <summary>
    /// Shows a training level as filled pips plus one highlighted container, or hides the indicator
    /// for a level of 0 or below. For level 3, pips 0 and 1 are filled with their Upgrade_Text
    /// hidden, and only container 2 is shown with its Upgrade_Text on. level must not exceed the
    /// lengths of filledPipGroup and trainingGroup, and textObject is used only in the hidden case.
    /// </summary>
    public virtual void AdjustStatIndicator(int level, SpriteText textObject)
    {
        if (level > 0)
        {
            statParent.SetActive(true);

            int count;
            string textOutput = null;

            foreach (GameObject trainingContainer in trainingGroup)
            {
                trainingContainer.SetActive(false);
            }

            foreach (GameObject filledObject in filledPipGroup)
            {
                filledObject.SetActive(false);
            }

            for (count = 0; count < level - 1; count++)
            {
                filledPipGroup[count].SetActive(true);
                trainingGroup[count].transform.Find("Upgrade_Text").gameObject.SetActive(false);
            }

            trainingGroup[level - 1].transform.Find("Upgrade_Text").gameObject.SetActive(true);
            trainingGroup[level - 1].SetActive(true);

            // Levels 1 to 5 map to fixed percentage labels; a level above 5 matches no case and
            // leaves textOutput null.
            switch (level)
            {
                case 1:
                    textOutput = "+5%";

                    break;
                case 2:
                    textOutput = "+10%";

                    break;
                case 3:
                    textOutput = "+25%";

                    break;
                case 4:
                    textOutput = "+50%";

                    break;
                case 5:
                    textOutput = "+100%";

                    break;

            }

            // The label goes to percentageText_SU, not to textObject, and the extra info group is
            // shown along with it.
            percentageText_SU.Text = textOutput;
            increaseTitle_SU.Text = "INCREASE";
            extraInfoGroup_SU.SetActive(true);
            percentageText_SU.gameObject.SetActive(true);
        }
        else
        {
            // LockUpgradeScreen passes level 0, which clears trainingPercentage and hides the
            // indicator.
            textObject.Text = string.Empty;
            statParent.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the shown list to listType while keeping a saved position for each list. The
    /// current icon is hidden, and activeIconIndex is stored under the mode being left. Then the
    /// new list's arrays and saved index become active and its cover is shown. Callers hide all
    /// covers first, as toggleSimpleSelection does.
    /// </summary>
    public virtual void DisplayPanelForMode(UpgradeList listType)
    {
        if (activeIconList != null && activeIconList.Length > 0
            && activeIconIndex < activeIconList.Length && activeIconList[activeIconIndex])
        {
            // This check protects the first call, before any list is active, empty lists, and
            // a slot left empty because its icon did not load.
            activeIconList[activeIconIndex].SetActive(false);
        }

        // The index is saved under the old activeUpgradeMode before that field is overwritten; a
        // mode outside the six saves nothing.
        switch (activeUpgradeMode)
        {
            case UpgradeList.Stability:
                stabilityIndex = activeIconIndex;
                break;
            case UpgradeList.Capacity:
                capacityIconsIndex = activeIconIndex;
                break;
            case UpgradeList.OperationSpeed:
                opSpeedIndex = activeIconIndex;
                break;
            case UpgradeList.DPS:
                dpsIndex = activeIconIndex;
                break;
            case UpgradeList.Accuracy:
                accIndex = activeIconIndex;
                break;
            case UpgradeList.Essential:
                essentialIndex = activeIconIndex;
                break;
        }

        activeUpgradeMode = listType;

        string typeOutput = string.Empty;
        switch (listType)
        {
            case UpgradeList.Stability:
                stabilityCover_SU.SetActive(true);
                activeIconList = stabilityIcons;
                activeUpgradeList = sortedStabilityUpgrades;
                activeIconIndex = stabilityIndex;
                typeOutput = "Stability";
                break;
            case UpgradeList.Capacity:
                capacityCover_SU.SetActive(true);
                activeUpgradeList = sortedCapacityUpgrades;
                activeIconList = capacityIcons;
                activeIconIndex = capacityIconsIndex;
                typeOutput = "Capacity";
                break;
            case UpgradeList.OperationSpeed:
                operationCover_SU.SetActive(true);
                activeUpgradeList = sortedOpSpeedUpgrades;
                activeIconList = opSpeedIcons;
                activeIconIndex = opSpeedIndex;
                typeOutput = "Speed";
                break;
            case UpgradeList.DPS:
                damageCover_SU.SetActive(true);
                activeUpgradeList = sortedDpsUpgrades;
                activeIconList = dpsIcons;
                activeIconIndex = dpsIndex;
                typeOutput = "Damage";
                break;
            case UpgradeList.Accuracy:
                accuracyCover_SU.SetActive(true);
                activeUpgradeList = sortedAccUpgrades;
                activeIconList = accIcons;
                activeIconIndex = accIndex;
                typeOutput = "Accuracy";
                break;
            case UpgradeList.Essential:
                essentialCover_SU.SetActive(true);
                activeUpgradeList = sortedEssentialUpgrades;
                activeIconList = essentialIcons;
                activeIconIndex = essentialIndex;
                typeOutput = "Essential";
                break;
        }


        // A saved index past the end, for example after the lists were rebuilt shorter, is reset
        // to 0. An empty list also ends at index 0, which callers check against Length.
        if (activeIconIndex >= activeIconList.Length)
            activeIconIndex = 0;

        // The header shows the list label in upper case, such as "SPEED" for OperationSpeed.
        increaseDetail_SU.SetCharacterSize(0.08f);
        increaseDetail_SU.Text = typeOutput.ToUpper();
    }

    /// <summary>
    /// Bubble sort over the StoreItem[] from ToBuiltin, ascending by coinPriceOfItem for Coins and
    /// by priceOfItem for any other currency. Each pass raises pivot by one so the settled tail is
    /// not compared again, and sorting stops after a pass with no swap. The strict greater-than
    /// keeps equally priced items in their original order. For coin prices 30, 10, 20 the first
    /// pass gives 10, 20, 30, and the second finds nothing to swap.
    /// </summary>
    public virtual UnityScript.Lang.Array SortArrayByPrice(UnityScript.Lang.Array arrayToSort, CurrencyType sortCurrency)
    {
        bool pivotChanged = true;
        int pivot = 0; //Used to prevent sorting already sorted values
        StoreItem temp;

        StoreItem[] sorting = arrayToSort.ToBuiltin(typeof(StoreItem)) as StoreItem[];
        while (pivotChanged)
        {
            pivotChanged = false;
            pivot++;
            // pivot is at least 1 here, so i + 1 stays inside the array; an empty or one-item
            // array runs no comparisons.
            for (int i = 0; i < sorting.Length - pivot; i++)
            {
                StoreItem thisItem = sorting[i];
                StoreItem nextItem = sorting[i + 1];

                bool shouldSwap = false;
                if (sortCurrency == CurrencyType.Coins)
                {
                    if (thisItem.coinPriceOfItem > nextItem.coinPriceOfItem)
                        shouldSwap = true;
                }
                else
                {
                    if (thisItem.priceOfItem > nextItem.priceOfItem)
                        shouldSwap = true;
                }

                if (shouldSwap)
                {
                    temp = sorting[i];
                    sorting[i] = sorting[i + 1];
                    sorting[i + 1] = temp;
                    pivotChanged = true;
                }
            }
        }

        // The sorted builtin array is returned as the UnityScript Array type the callers assign.
        return sorting;
    }

    /// <summary>
    /// Coin price is the default ordering, used for the scope, fore, capacity, DPS and essential
    /// lists.
    /// </summary>
    public virtual UnityScript.Lang.Array SortArrayByPrice(UnityScript.Lang.Array arrayToSort)
    {
        return SortArrayByPrice(arrayToSort, CurrencyType.Coins);
    }

    /// <summary>
    /// Groups weapons by pack from Platinum down to Standard, stepping through the enum values in
    /// between, and keeps the input order within each pack. Each pack scans the whole array, and a
    /// weapon whose pack lies outside that range is left out.
    /// </summary>
    public virtual UnityScript.Lang.Array SortWeaponsByPack(UnityScript.Lang.Array arrayToSort)
    {
        Array returnArray;
        Array cacheArray = arrayToSort.ToBuiltin(typeof(Weapon));
        returnArray = new Array();

        WeaponPack packID = WeaponPack.Platinum;

        for (; packID >= WeaponPack.Standard; packID--)
        {

            foreach (Weapon thisWeapon in cacheArray)
            {
                if (thisWeapon.weaponPack == packID)
                    returnArray.Add(thisWeapon);
            }
        }

        return returnArray;
    }

    /// <summary>
    /// Opens the list whose UpgradeList value is panelSelect, unless the training popup is open, in
    /// which case the call only closes it. Any delivery countdown is destroyed and every cover
    /// hidden before DisplayPanelForMode shows the new one. A list with an icon slot at the active
    /// index gets the stat bar and a refresh; an empty list locks the screen.
    /// </summary>
    public virtual void toggleSimpleSelection(int panelSelect)
    {
        if (GetTrainingPopupActive())
        {
            HideTrainingPopup();
        }
        else
        {
            if (activeCountdown)
                Destroy(activeCountdown);

            accuracyCover_SU.SetActive(false);
            capacityCover_SU.SetActive(false);
            damageCover_SU.SetActive(false);
            operationCover_SU.SetActive(false);
            stabilityCover_SU.SetActive(false);
            essentialCover_SU.SetActive(false);

            DisplayPanelForMode((UpgradeList)panelSelect);
            if (activeIconList != null && activeIconList.Length > 0
                && activeIconIndex < activeIconList.Length)
            {
                statProgress_SU.Show(true);
                statProgress_SU.UpdateBar("Super Stat", 6, 4, 10);

                updateSimpleUpgradesInformation();
            }
            else
            {
                LockUpgradeScreen();
            }
        }
    }

    /// <summary>
    /// Replaces the purchase controls with a no-upgrades state. Buttons, navigation arrows and the
    /// upgrade plane are hidden; the messages and the weapon name are shown; and the stat bar,
    /// training overlay, extra info and stat indicator are hidden. It reads genericIcon and
    /// trainingOverlay, so GenerateUpgradeList must have run first.
    /// </summary>
    public virtual void LockUpgradeScreen()
    {
        cashButton_SU.SetActive(false);
        coinsButton_SU.SetActive(false);
        deliverButton_SU.SetActive(false);
        purchasedButton_SU.SetActive(false);

        recommendedUpgrade_SU.Text = "NO UPGRADES AVAILABLE";
        noUpgradesAvailable_SU.SetActive(true);
        navArrowRoot_SU.SetActive(false);
        simpleUpgradesPlane.SetActive(false);

        SpriteText noUpgradesText = noUpgradesAvailable_SU.gameObject.transform.Find("SU_NoUpgradesText").GetComponent(typeof(SpriteText)) as SpriteText;
        noUpgradesText.Text = "NO UPGRADES\nAVAILABLE";
        recommendedName_SU.Text = GlobalControl.ACTIVEWEAPON.nameOfItem.ToUpper();
        recommendedType_SU.Text = string.Empty;
        genericIcon.SetActive(false);
        attributeName_SU.Text = "NO UPGRADES AVAILABLE";
        purchaseStatus_SU.Text = string.Empty;
        trainingOverlay.Hide(true);
        splitText_SU.SetActive(false);
        statProgress_SU.Show(false);

        extraInfoGroup_SU.SetActive(false);
        AdjustStatIndicator(0, trainingPercentage);
    }

    /// <summary>
    /// Places a countdown overlay over the given panel while keeping it under the SimpleUpgradesUI
    /// object. Parenting it first to position sets an offset of -0.13 on z relative to that panel.
    /// The second parent change keeps the world position, so the overlay stays in place. Storing it
    /// in activeCountdown lets toggleSimpleSelection destroy it when the list changes.
    /// </summary>
    public virtual GameObject CreateNewDeliveryBlock(StoreItem item, GameObject position)
    {
        if (debugDisplay)
            Debug.Log("I am waiting to be unlocked! " + item.productID);

        GameObject countdown = GameObject.Instantiate(Resources.Load("UI-Prefabs/TimerOverlay")) as GameObject;
        countdown.transform.parent = position.transform;
        countdown.transform.localPosition = new Vector3(0, 0, -0.13f);
        countdown.transform.parent = GameObject.Find("SimpleUpgradesUI").gameObject.transform;
        activeCountdown = countdown;
        ((countdown.GetComponent(typeof(TimerController))) as TimerController).StartCountDown(item, 5);

        return countdown;
    }

    public virtual void UpdateActiveSelectionTimeGate(StoreItem item)
    {
        activeTimegatePurchase = item;
    }

    /// <summary>
    /// Swaps the cash and coin purchase buttons and the split text for the deliver button.
    /// </summary>
    public virtual void HideSimpleUpgradeOptions()
    {
        cashButton_SU.SetActive(false);
        coinsButton_SU.SetActive(false);
        splitText_SU.SetActive(false);
        deliverButton_SU.SetActive(true);
    }
}
