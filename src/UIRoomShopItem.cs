/*
 * One shop table row in the room shop, shown in one of three modes: locked, not yet opened (level
 * 0, open button) or opened (level-up button showing level/max). Open binds a ShopRecord and
 * resets the success tweens. ResetData then reads the saved level for that record and lays out the
 * visible parts. ResetCost enables the buy buttons and colours the costs based on the player's
 * gold or seed. The two buy handlers spend currency, save the game and shop data, update the room
 * model, and refresh the home list and the matching shop list.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;


public class UIRoomShopItem : UIListItem
{
    #region Public Inspector Members

    public Image imgIcon;
    public Text textDest;
    public Text textName;

    // 개방 전
    public Button btnBuy_open;
    public Text textCost_open;

    // 개방 후
    public Button btnBuy_lv;
    public Text textCost_lv;
    public Text textLevel_lv;

    // 잠김
    public Text textLock;

    public GameObject imgLock;
    public GameObject[] imgGold;
    public GameObject[] imgSeed;
    public GameObject maxLv;

    #endregion

    public uTools.uTweenScale succLevelup;
    public uTools.uTweenScale succOpen;

    /// <summary>
    /// Bound record. It is null until Open, and ResetData and ResetCost return early while it is
    /// null.
    /// </summary>
    public ShopRecord m_record;

    public void Open(ShopRecord _record)
    {
        m_record = _record;
        if (null == m_record)
        {
            return;
        }

        // Icon names of length 0 or 1 hide the icon instead of loading a sprite.
        if (null != imgIcon && m_record.icon.Length > 1)
        {
            imgIcon.gameObject.SetActive(true);
            imgIcon.sprite = ResUtil.LoadSprite(m_record.icon);
        }
        else if (null != imgIcon)
        {
            imgIcon.gameObject.SetActive(false);
        }
        
        // The success tweens start disabled, and a successful buy restarts them through
        // ResetPosition.
        if (null != succLevelup)
        {
            succLevelup.enabled = false;
        }

        if (null != succOpen)
        {
            succOpen.enabled = false;
        }

        ResetData();
    }

    public override void ResetData()
    {
        if (null == m_record)
        {
            return;
        }
        
        // No buy data means level 0, that is, not yet opened.
        ShopSaveData saveData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);

        int level = 0;
        if (null != saveData)
        {
            level = saveData.level;
        }

        bool isLock = m_record.IsLock(level);

        // Only one of the two buy buttons is shown: open at level 0 or below, level-up above 0.
        btnBuy_lv.gameObject.SetActive(level > 0);
        btnBuy_open.gameObject.SetActive(level <= 0);
        imgLock.SetActive(isLock);
        // For example, with maxLv 5 and level 5 the max marker shows.
        maxLv.SetActive(level >= m_record.maxLv);

        // Currency icons follow buyType; the max-level branch below hides them again.
        for (int i = 0; i < imgGold.Length; i++)
        {
            imgGold[i].SetActive(m_record.buyType == eBUY_TYPE.gold);
        }
        for (int i = 0; i < imgSeed.Length; i++)
        {
            imgSeed[i].SetActive(m_record.buyType == eBUY_TYPE.seed);
        }

        if (null != textDest)
        {
            textDest.text = m_record.GetDest(level);
        }
        if (null != textName)
        {
            textName.text = m_record.GetName();
        }

        // The lock text formats table string 13 with the record's lock level. The cost texts and
        // button states are left as they were.
        if (isLock)
        {
            if (null != textLock)
            {
                textLock.text = string.Format(TableMgr.Instance.stringTable.GetText(13), m_record.locklevel);
            }
        }
        else if(level <= 0)
        {
            // The not-opened cost is GetNeed at level 0, and ResetCost then sets whether it is
            // affordable.
            textCost_open.text = MathUtil.GetGoldString(m_record.GetNeed(level));
            ResetCost();
        }
        else
        {
            // At max level the level text still shows level/max, for example 5/5, while the cost
            // text and currency icons are cleared. ResetCost is not called here, so button
            // interactivity stays as it was last set.
            if (level >= m_record.maxLv)
            {
                //최대 레벨
                textLevel_lv.text = string.Format("{0}/{1}", saveData.level, saveData.getRecord.maxLv);

                for (int i = 0; i < imgGold.Length; i++)
                {
                    imgGold[i].SetActive(false);
                }
                for (int i = 0; i < imgSeed.Length; i++)
                {
                    imgSeed[i].SetActive(false);
                }

                textCost_lv.text = string.Empty;
            }
            else
            {
                // Below max, the next cost comes from the save data's GetNeedGold rather than from
                // the record.
                textLevel_lv.text = string.Format("{0}/{1}", saveData.level, saveData.getRecord.maxLv);
                textCost_lv.text =MathUtil.GetGoldString(saveData.GetNeedGold());
                ResetCost();
            }
        }
    }

    /// <summary>
    /// Re-reads the saved level and compares the player's gold or seed against GetNeed(level); any
    /// other buyType leaves isCanBuy false. Both buttons and both cost texts get the same state.
    /// For example, 90 gold against a need of 100 disables both buttons and colours both costs with
    /// gold_hohave_color.
    /// </summary>
    public void ResetCost()
    {
        if (null == m_record)
        {
            return;
        }

        ShopSaveData saveData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);

        int level = 0;
        if (null != saveData)
        {
            level = saveData.level;
        }

        bool isCanBuy = false;

        if (m_record.buyType == eBUY_TYPE.gold)
        {
            if (GameInfoMgr.Instance.gameData.getGold >= m_record.GetNeed(level))
            {
                isCanBuy = true;
            }
        }
        else if (m_record.buyType == eBUY_TYPE.seed)
        {
            if (GameInfoMgr.Instance.gameData.getSeed >= m_record.GetNeed(level))
            {
                isCanBuy = true;
            }
        }

        if (!isCanBuy)
        {
            btnBuy_lv.interactable = false;
            textCost_lv.color = UIRoomDlg.instance.gold_hohave_color;

            btnBuy_open.interactable = false;
            textCost_open.color = UIRoomDlg.instance.gold_hohave_color;
        }
        else
        {
            btnBuy_lv.interactable = true;
            textCost_lv.color = UIRoomDlg.instance.gold_have_color;

            btnBuy_open.interactable = true;
            textCost_open.color = UIRoomDlg.instance.gold_have_color;
        }
    }

    /// <summary>
    /// Opens the item: checks and spends the GetNeed cost for the current level, adds buy data,
    /// saves, and then runs the follow-up refreshes. A shortfall opens a message box (table string
    /// 18 for seed, 3 for gold) and stores it in UIRoomDlg.msgbox so Escape can close it.
    /// </summary>
    private void OnBuy_open()
    {
        ShopSaveData saveData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);
        // The stage group level is read before the purchase so that a rise can be detected
        // afterwards.
        int beforeGroupLevel = GameInfoMgr.Instance.GetStageGroupLevel();
        int level = 0;
        if (null != saveData)
        {
            level = saveData.level;
        }

        if (m_record.buyType == eBUY_TYPE.seed)
        {
            if (GameInfoMgr.Instance.gameData.getSeed < m_record.GetNeed(level))
            {
                UIRoomDlg.instance.msgbox = UIMsgBoxMgr.instance.OpenMsgBox(TableMgr.Instance.stringTable.GetText(18), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
                return;
            }

            GameInfoMgr.Instance.gameData.AddSeed(-m_record.GetNeed(level));

            GameInfoMgr.Instance.shopData.AddBuyData(m_record.index);
        }
        else if (m_record.buyType == eBUY_TYPE.gold)
        {
            if (GameInfoMgr.Instance.gameData.getGold < m_record.GetNeed(level))
            {
                UIRoomDlg.instance.msgbox = UIMsgBoxMgr.instance.OpenMsgBox(TableMgr.Instance.stringTable.GetText(3), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
                return;
            }

            GameInfoMgr.Instance.gameData.AddGold(-m_record.GetNeed(level));

            GameInfoMgr.Instance.shopData.AddBuyData(m_record.index);
        }
        // Both saves run after the spend and before any refresh.
        GameInfoMgr.Instance.gameData.Save();
        GameInfoMgr.Instance.shopData.Save();
        // Mission checks depend on the shop type: ownership and total level for mushrooms, or for
        // characters.
        if (m_record.shop_type == eSHOP_TYPE.MUSHROOM)
        {
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.have_mushroom);
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.mushroom_total_lv);
        }
        else if (m_record.shop_type == eSHOP_TYPE.CHAR)
        {
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.have_user);
            GameInfoMgr.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.user_total_lv);
        }

            // The room model shows the newly opened item at level 1.
            RoomStageMgr.instance.SetLookModel(m_record.shape_type, m_record.shape_index, 1);
        UIRoomDlg.instance.inappShop.homeList.ResetData();
        ResetShopType();

        // When the purchase raised the stage group level, a notice using table string 24 is shown.
        if (beforeGroupLevel < GameInfoMgr.Instance.GetStageGroupLevel())
        {
            UIRoomDlg.instance.msgbox = UIMsgBoxMgr.instance.OpenMsgBox(TableMgr.Instance.stringTable.GetText(24), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }

        if (null != succOpen)
        {
            succOpen.ResetPosition();
        }
    }

    /// <summary>
    /// Levels up an opened item. It returns with no effect when no record is bound, the item is not
    /// opened yet, it is already at max, or currency is short. Both currencies are checked against
    /// saveData.GetNeedGold. The level is raised on saveData, and then both data sets are saved.
    /// </summary>
    private void OnBuy_Lv()
    {
        if (null == m_record)
        {
            return;
        }

        ShopSaveData saveData = GameInfoMgr.Instance.shopData.GetBuyData(m_record.index);

        if (null == saveData)
        {
            return;
        }

        if (saveData.level >= m_record.maxLv)
        {
            return;
        }

        if (m_record.buyType == eBUY_TYPE.gold)
        {
            if (GameInfoMgr.Instance.gameData.getGold < saveData.GetNeedGold())
            {
                // 돈 부족
                return;
            }

            GameInfoMgr.Instance.gameData.AddGold(-saveData.GetNeedGold());
        }
        else if (m_record.buyType == eBUY_TYPE.seed)
        {
            if (GameInfoMgr.Instance.gameData.getSeed < saveData.GetNeedGold())
            {
                // 돈 부족
                return;
            }

            GameInfoMgr.Instance.gameData.AddSeed(-saveData.GetNeedGold());
        }

        saveData.level++;

        GameInfoMgr.Instance.gameData.Save();
        GameInfoMgr.Instance.shopData.Save();

        UIRoomDlg.instance.inappShop.homeList.ResetData();
        ResetShopType();

        RoomStageMgr.instance.SetLookModel(m_record.shape_type, m_record.shape_index, saveData.level);

        // Reaching max level triggers the cloud buy-data call.
        if (saveData.level >= m_record.maxLv)
        {
            CloudMgr.Instance.BuyShopData();
        }

        if (null != succLevelup)
        {
            succLevelup.ResetPosition();
        }
        }

    /// <summary>
    /// Refreshes only the shop list that matches this record's shop type; any other type refreshes
    /// nothing.
    /// </summary>
    public void ResetShopType()
    {
        switch (m_record.shop_type)
        {
            case eSHOP_TYPE.MUSHROOM:
                UIRoomDlg.instance.inappShop.roomShopList_mushroom.ResetData();
                break;
            case eSHOP_TYPE.CHAR:
                UIRoomDlg.instance.inappShop.roomShopList_char.ResetData();
                break;
        }
    }

    /// <summary>
    /// The click sound is registered before each buy handler, so it plays first.
    /// </summary>
    private void Awake()
    {
        if (null != btnBuy_lv)
        {
            btnBuy_lv.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBuy_lv.onClick.AddListener(OnBuy_Lv);
        }

        if (null != btnBuy_open)
        {
            btnBuy_open.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBuy_open.onClick.AddListener(OnBuy_open);
        }
    }
}
