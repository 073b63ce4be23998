using System;
using UnityEngine;
using UnityEngine.UI;

public partial class GameHost
{
	public const int LookModels = 6, LookLevels = 5, RoomColumns = 3;

	/// <summary>
	/// The room: the logic and camera, the room stage (a slot per creature of the entity table,
	/// random box, shop item models), the room dialog with its shop and lists, the reward panel,
	/// talks and boxes.
	/// </summary>
	void BuildRoom()
	{
		GameObject root = SceneKit.Root("RoomScene");
		Logic(root, eGAME_LOGIC.room_ready);
		Camera uiCamera;
		GameObject ui = SceneKit.UiRoot(root, out uiCamera);

		UIRoomDlg room = SceneKit.Dlg<UIRoomDlg>("UIRoomDlg", ui);
		GameObject r = room.gameObject;
		room.uiCamera = uiCamera;
		room.curtain = SceneKit.Many<Animation>(r, "curtain_left", "curtain_right");
		room.startActiveList = new GameObject[0];
		room.alarmShop = SceneKit.Many<GameObject>(r, "alarmShop_0", "alarmShop_1");
		room.sunTimeGauage = SceneKit.Dlg<UITimeGauage>("sunTimeGauage", r);
		room.sunTimeGauage.maxAmount = 10f;
		room.screenShot = SceneKit.Dlg<UIScreenShotDlg>("screenShot", r);
		room.screenShot.hideList = new GameObject[] { room.btnBack.gameObject, room.btnInappShop.gameObject, room.btnInappUser.gameObject,
			room.btnScreenShot.gameObject, room.btnUseSun.gameObject };
		room.userlist = SceneKit.Dlg<UIUserListDlg>("userlist", r);
		room.inappShop = InappShop(r);

		UIPanelMgr panel = SceneKit.Add<UIPanelMgr>("UIPanelMgr", ui);
		panel.uiCamera = uiCamera;
		panel.rewardPanel = SceneKit.Node("rewardPanel", panel.gameObject);
		panel.rewardPanel.SetActive(false);
		panel.textReward = SceneKit.Add<Text>("textReward", panel.rewardPanel);
		panel.imgReward = SceneKit.Many<GameObject>(panel.rewardPanel, Array.ConvertAll(Enum.GetNames(typeof(eENTITY_REWARD_TYPE)), n => "imgReward_" + n));
		SceneKit.Dlg<UIMsgBoxMgr>("UIMsgBoxMgr", ui, "loading");

		RoomStageMgr mgr = SceneKit.Add<RoomStageMgr>("RoomStageMgr", root);
		int slots = 0;
		foreach (int index in XcSingleton<TableMgr>.Instance.entityTable.getRecordList.Keys)
			slots = Math.Max(slots, index + 1);
		mgr.slotList = new RoomStageSlot[slots];
		for (int i = 0; i < slots; i++)
			mgr.slotList[i] = Slot(mgr.gameObject, i);

		// Top left, in front of the room, away from the creatures and the black seed's path.
		mgr.randomBox = SceneKit.Node("randomBox", mgr.gameObject, -4.3f, 8f, -6f).AddComponent<RoomBox>();
		SceneKit.Box(mgr.randomBox.gameObject, 1.5f);

		mgr.talkList = new UIRoomTalk[2];
		for (int i = 0; i < mgr.talkList.Length; i++)
		{
			mgr.talkList[i] = SceneKit.Dlg<UIRoomTalk>("talk_" + i, ui);
			mgr.talkList[i].talkList = new int[] { 100 + 4 * i, 101 + 4 * i, 102 + 4 * i, 103 + 4 * i };
			mgr.talkList[i].gameObject.SetActive(false);
		}
		mgr.mushroomModelList = Looks(mgr.gameObject, "mushroom", -5f);
		mgr.charModelList = Looks(mgr.gameObject, "char", 5f);
		root.SetActive(true);
	}

	/// <summary>
	/// A creature's place: slot 0 (the black seed's) high at the back of the room, the others in
	/// rows of RoomColumns across the screen, far enough apart that creatures at their start size
	/// don't touch while they walk within a circle around their slot.
	/// </summary>
	static RoomStageSlot Slot(GameObject parent, int i)
	{
		Vector3 pos = 0 == i ? new Vector3(0, 5f, 6f) : new Vector3(-3.3f + 3.3f * ((i - 1) % RoomColumns), -9.5f + 3.5f * ((i - 1) / RoomColumns), 0);
		GameObject go = SceneKit.Node("roomSlot_" + i, parent, pos.x, pos.y, pos.z);
		RoomStageSlot slot = go.AddComponent<RoomStageSlot>();
		slot.idle_ani = "idle01_01";
		slot.run_ani = "run01_01";
		RoomStageLogic_randomMove area = go.AddComponent<RoomStageLogic_randomMove>();
		RandomPosSphere sphere = SceneKit.Add<RandomPosSphere>("area", go);
		sphere.radius = 0.8f;
		area.rectList = new RandomPosSphere[] { sphere };
		slot.stageLogic = area;
		slot.touchEffect = SceneKit.Node("touchEffect", go);
		slot.touchEffect_blackseed = SceneKit.Node("touchEffect_blackseed", go);
		return slot;
	}

	/// <summary>
	/// The shop items' room models: one per shape index, a child per level.
	/// </summary>
	static GameObject[] Looks(GameObject parent, string name, float x)
	{
		GameObject[] list = new GameObject[LookModels];
		for (int i = 0; i < LookModels; i++)
		{
			list[i] = SceneKit.Node(name + "_" + i, parent, x, -6f + 2f * i, 8f);
			SceneKit.Many<GameObject>(list[i], SceneKit.Names("lv", LookLevels, 1));
		}
		return list;
	}

	static UIInappShopDlg InappShop(GameObject parent)
	{
		UIInappShopDlg shop = SceneKit.Dlg<UIInappShopDlg>("inappShop", parent);
		GameObject s = shop.gameObject;
		shop.roomShopList_mushroom = SceneKit.Dlg<UIRoomShopList>("roomShopList_mushroom", s);
		shop.roomShopList_char = SceneKit.Dlg<UIRoomShopList>("roomShopList_char", s);

		shop.homeList = SceneKit.Dlg<UIInappShop_home>("homeList", s);
		GameObject h = shop.homeList.gameObject;
		UIInappHomeSlot_ads adsGold = SceneKit.Dlg<UIInappHomeSlot_ads>("slot_adsGold", h);
		adsGold.rewardType = eREWARD_TYPE.gold;
		UIInappHomeSlot_ads adsSeed = SceneKit.Dlg<UIInappHomeSlot_ads>("slot_adsSeed", h);
		adsSeed.rewardType = eREWARD_TYPE.seed;
		UIInappHomeSlot_event event1 = SceneKit.Dlg<UIInappHomeSlot_event>("slot_event1", h);
		event1.shopIndex = 500;
		UIInappHomeSlot_event event2 = SceneKit.Dlg<UIInappHomeSlot_event>("slot_event2", h);
		event2.shopIndex = 501;
		UIInappHomeSlot_roomlv roomLv = SceneKit.Dlg<UIInappHomeSlot_roomlv>("slot_roomlv", h);
		UIInappHomeSlot_shopDataLv sunLamp = SceneKit.Dlg<UIInappHomeSlot_shopDataLv>("slot_sunLamp", h);
		sunLamp.shopTableIdx = 502;
		sunLamp.shopItem = ShopItem(SceneKit.Node("shopItem", sunLamp.gameObject));
		shop.homeList.slotlist = new UIInappHomeSlot[] { adsGold, adsSeed, event1, event2, roomLv, sunLamp };
		return shop;
	}

	/// <summary>
	/// A room shop row (the UI/UIRoomShopItem prefab and the sun lamp slot's row).
	/// </summary>
	static UIRoomShopItem ShopItem(GameObject go)
	{
		UIRoomShopItem item = go.AddComponent<UIRoomShopItem>();
		SceneKit.Auto(item);
		item.imgGold = SceneKit.Many<GameObject>(go, "imgGold");
		item.imgSeed = SceneKit.Many<GameObject>(go, "imgSeed");
		// The lock image lies over the row's buy buttons.
		item.imgLock.AddComponent<UICover>().covers = new GameObject[] { item.btnBuy_open.gameObject, item.btnBuy_lv.gameObject };
		return item;
	}
}

/// <summary>
/// The engine's UI raycast blocking: while this object is shown, taps don't reach the covered
/// buttons beneath it.
/// </summary>
public class UICover : MonoBehaviour
{
	public GameObject[] covers;

	public static UICover Over(GameObject go)
	{
		foreach (GameObject o in EngineHost.AllObjects)
		{
			UICover cover = o.GetComponent<UICover>();
			if (null != cover && o.activeInHierarchy && null != cover.covers && Array.IndexOf(cover.covers, go) >= 0)
				return cover;
		}
		return null;
	}
}
