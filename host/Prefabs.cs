using UnityEngine;

public partial class GameHost
{
	/// <summary>
	/// The prefabs the code loads by path: message boxes, the loading overlay, the shop row, the
	/// tutorial popup, the grow flash, the trap icons and one model per creature in the tables.
	/// </summary>
	static void RegisterPrefabs()
	{
		foreach (string path in new string[] { "UI/MsgBox", "UI/MsgBox_gold", "UI/MsgBox_levelup" })
		{
			GameObject box = SceneKit.Root("MsgBox", true);
			SceneKit.Auto(box.AddComponent<UIMsgBox>());
			EngineHost.RegisterPrefab(path, box);
		}
		EngineHost.RegisterPrefab("UI/loading", SceneKit.Root("loading", true));

		GameObject item = SceneKit.Root("UIRoomShopItem", true);
		ShopItem(item);
		EngineHost.RegisterPrefab("UI/UIRoomShopItem", item);

		GameObject popup = SceneKit.Root("UITutorialPopupDlg", true);
		SceneKit.Auto(popup.AddComponent<UITutorialPopupDlg>()).pages = SceneKit.Many<GameObject>(popup, "page_play", "page_room");
		EngineHost.RegisterPrefab("UI/UITutorialPopupDlg", popup);

		GameObject flash = SceneKit.Root("glowflash");
		SceneKit.Add<ParticleSystem>("particle", flash);
		EngineHost.RegisterPrefab("Fx/glowflash", flash);

		foreach (string kind in new string[] { "ice", "poison", "light" })
			for (int i = 1; i <= 3; i++)
				EngineHost.RegisterPrefab("UI/trap_" + kind + "_" + i, SceneKit.Root("trap_" + kind + "_" + i, true));

		foreach (EntityRecord entity in XcSingleton<TableMgr>.Instance.entityTable.getRecordList.Values)
			EngineHost.RegisterPrefab(entity.path, Creature(entity));
	}

	/// <summary>
	/// A creature: idle and run clips, a Bip001 bone for effects, a mesh to darken and a tap
	/// collider; the black seed's collider is the trigger that darkens whom it touches.
	/// </summary>
	static GameObject Creature(EntityRecord entity)
	{
		GameObject go = SceneKit.Root(System.IO.Path.GetFileName(entity.path));
		SceneKit.Clips(go, "idle01_01", "run01_01");
		BoxCollider box = SceneKit.Box(go, 1.5f, 0.75f);
		SceneKit.Node("Bip001", go, 0, 0.75f, 0);
		SceneKit.Add<MeshRenderer>("mesh", go);
		if (0 == entity.index)
		{
			box.isTrigger = true;
			go.AddComponent<RoomBlackSeedCollier>();
		}
		return go;
	}
}
