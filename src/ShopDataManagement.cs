/*
 * Keeps the player's shop purchases as a list of ShopSaveData and saves them under "list" next to
 * a version. It also tracks the current mushroom and character shop indexes that the buy checks
 * use. Init sets those indexes from the shop table's first entries. SetData and AddBuyData
 * recompute them through Check_last_idx. IsCanBuyShop asks the mushroom, character and fixed-index
 * helpers in turn, which compare costs against the seed or gold in GameInfoMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDataManagement : InfoManagement
{
	/// <summary>
	/// A value of 0 makes the matching buy check return false.
	/// </summary>
	private int last_mushroom_idx=0;
	private int last_char_idx = 0;

	public ShopDataManagement()
		:base ("sd")
	{

	}

	private void Check_last_idx()
	{
		// The indexes are not reset first, so the scan starts from their current values. An entry
		// below max level overwrites the index; a maxed entry only raises it. Example: maxed 5
		// followed by level-2 entry 4 ends at 4, while entry 4 followed by maxed 3 stays at 4.
		for (int i = 0 ; i < m_shopDataList.Count ; i++)
		{
			ShopSaveData t_data =  m_shopDataList[i];

			if (null == t_data)
			{
				continue;
			}
		
			if(null == t_data.getRecord)
			{
				continue;
			}

			if (t_data.level < t_data.getRecord.maxLv)
			{
				if(t_data.getRecord.shop_type == eSHOP_TYPE.MUSHROOM)
				{
					last_mushroom_idx = t_data.getRecord.index;
				}
				else  if(t_data.getRecord.shop_type == eSHOP_TYPE.CHAR)
				{
					last_char_idx = t_data.getRecord.index;
				}
			}
			else
			{
				if(t_data.getRecord.shop_type == eSHOP_TYPE.MUSHROOM)
				{
					if (last_mushroom_idx < t_data.getRecord.index)
					{
						last_mushroom_idx = t_data.getRecord.index;
					}
				}
				else  if(t_data.getRecord.shop_type == eSHOP_TYPE.CHAR)
				{
					if (last_char_idx < t_data.getRecord.index)
					{
						last_char_idx = t_data.getRecord.index;
					}
				}
			}

		}
	}

	List<ShopSaveData> m_shopDataList = new List<ShopSaveData>();

	#region Property

	public List<ShopSaveData> getShopDataList
	{
		get
		{
			return m_shopDataList;
		}
	}

	#endregion Property


	#region Override method

	public override Dictionary<string, object> GetData()
	{
		// m_jsonData is cleared and refilled, so each call returns the same dictionary object with
		// new contents.
		m_jsonData.Clear();

		m_jsonData.Add("version", version);

		List<Dictionary<string, object>> t_shopList = new List<Dictionary<string, object>>();
		for (int i = 0; i < m_shopDataList.Count; ++i)
		{
			t_shopList.Add(m_shopDataList[i].GetData());
		}

		m_jsonData.Add("list", t_shopList);
		return m_jsonData;
	}

	public override void SetData( Dictionary<string, object> _data)
	{
		// Cleared before the null check, so null input leaves an empty list.
		m_shopDataList.Clear();
		
		if (null == _data)
		{
			Debug.LogError("UserData::SetData()[null == _data]");
			return;
		}
		
		if (true == _data.ContainsKey("list"))
		{
			// Each element is cast to a dictionary and wrapped in a new ShopSaveData.
			List<object> _shopList = (List<object>)_data["list"];
			if (null == _shopList)
			{
				Debug.LogError("UserData::Read()[ null == _userListTemp ]");
				return;
			}
			
			for (int i = 0; i < _shopList.Count; ++i)
			{
				var t_shopData = new ShopSaveData((Dictionary<string, object>)_shopList[i]);
				m_shopDataList.Add(t_shopData);
			}
		}

		// Recomputes the current indexes from the loaded entries, starting from their values
		// before the load.
		Check_last_idx();
	}

	public override void Init()
	{
		base.Init();
		m_shopDataList.Clear();

		last_mushroom_idx = XcSingleton<TableMgr>.Instance.shopTable.first_mushroom_idx;
		last_char_idx = XcSingleton<TableMgr>.Instance.shopTable.first_char_idx;
	}

	#endregion Override method

	public ShopSaveData GetBuyData(int _index)
	{
		// Returns the first entry with this index, or null.
		return m_shopDataList.Find(delegate(ShopSaveData _search) {
			return _search.index == _index;
		});
	}

	//현재 포장마차의 총 레벨을 가져온다.
	public int GetTotalLv(eSHOP_TYPE _shopType)
	{
		// Sums the levels of entries of the given shop type; the result is 0 when there are none.
		int t_level = 0;
		
		for (int i = 0 ; i < m_shopDataList.Count ; i++)
		{
			if (m_shopDataList[i].getRecord.shop_type == _shopType)
			{
				t_level += m_shopDataList[i].level;
			}
		}
		return t_level;
	}

	//구매한 포장마차의 개수를 가져온다.
	public int GetShopHaveCount(eSHOP_TYPE _shopType)
	{
		// Counts entries of the given type at any level.
		int t_count = 0;
		
		for (int i = 0 ; i < m_shopDataList.Count ; i++)
		{
			if(m_shopDataList[i].getRecord.shop_type != _shopType)
			{
				continue;
			}
			
			t_count++;
		}
		return t_count;
	}

	//최대 레벨인 데이터 개수를 가져온다.
	public int GetShopHaveCount_maxLv(eSHOP_TYPE _shopType)
	{
		// Counts entries of the given type whose level has reached the record's maxLv.
		int t_count = 0;
		
		for (int i = 0 ; i < m_shopDataList.Count ; i++)
		{
			if(m_shopDataList[i].getRecord.shop_type != _shopType)
			{
				continue;
			}

			if (m_shopDataList[i].level < m_shopDataList[i].getRecord.maxLv)
			{
				continue;
			}
			
			t_count++;
		}
		return t_count;
	}

	//구매되어있느냐?
	public bool IsBought(int _index)
	{
		// True for any entry with this index, whatever its level.
		var t_isBoughtData = m_shopDataList.Find(delegate(ShopSaveData _search) {
			return _search.index == _index;
		});
		
		if (null == t_isBoughtData)
		{
			return false;
		}
		
		return true;
	}


	//구매되어있느냐?
	public bool IsBought_Index(eSHAPE_TYPE _type, int _userIdx)
	{
		// Matches on the record's index. GetBuy_shape below matches on shape_index instead.
		// Entries without a record are logged and skipped.
		var t_isBoughtData = m_shopDataList.Find(delegate(ShopSaveData _search) {

			if (null == _search.getRecord)
			{
				Debug.LogError("_search.getRecord == null : " + _search.index);
				return false;
			}

			return _search.getRecord.shape_type == _type
					&& _search.getRecord.index == _userIdx;
		});
		
		if (null == t_isBoughtData)
		{
			return false;
		}
		
		return true;
	}

	public ShopSaveData GetBuy_shape(eSHAPE_TYPE _type, int _userIdx)
	{
		return m_shopDataList.Find(delegate(ShopSaveData _search) {
			
			if (null == _search.getRecord)
			{
				Debug.LogError("_search.getRecord == null : " + _search.index);
				return false;
			}
			
			return _search.getRecord.shape_type == _type
				&& _search.getRecord.shape_index == _userIdx;
		});
	}

	//구매정보 데이터 추가(레벨 업)
	public ShopSaveData AddBuyData(int _index)
	{
		// An existing entry is returned unchanged.
		var t_data = m_shopDataList.Find(delegate(ShopSaveData _search) {
			return _search.index == _index;
		});

		if (null != t_data)
		{
			return t_data;
		}

		// An index that is not in the shop table adds nothing and returns null.
		if (null == XcSingleton<TableMgr>.Instance.shopTable.GetRecord(_index))
		{
			return null;
		}

		m_shopDataList.Add(t_data = new ShopSaveData(_index));

		// Only a new entry reaches this point, so the current indexes are recomputed only when
		// something was added.
		Check_last_idx();

		return t_data;
	}

	public bool IsCanBuyShop()
	{
		// Short-circuits in order: mushroom, then character, then the three fixed indexes.
		if (IsCanBuyShop_mushroom())
		{
			return true;
		}

		//user 포장마차를 살 수 있느냐
		if (IsCanBuyShop_user())
		{
			return true;
		}

		
		if (IsCanBuyShop_home())
		{
			return true;
		}
		return false;
	}

	public bool IsCanBuyShop_home()
	{
		// Checks shop indexes 500, 501 and 502 in turn against gold.
		if (IsCanbuyShop_event(500))
		{
			return true;
		}

		if (IsCanbuyShop_event(501))
		{
			return true;
		}

		if (IsCanbuyShop_event(502))
		{
			return true;
		}

		return false;
	}

	private bool IsCanbuyShop_event(int _index)
	{
		// If the shop is not bought yet, its first cost GetNeed(0) is checked. A maxed entry
		// cannot be bought. Otherwise the next upgrade cost is compared with gold.
		var t_buyData = GetBuyData(_index);
		
		if (null == t_buyData)
		{
			ShopRecord t_record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(_index);
			if (null == t_record)
			{
				return false;
			}
			
			return t_record.GetNeed(0) <= XcSingleton<GameInfoMgr>.Instance.gameData.getGold;
		}
		
		if (t_buyData.level >= t_buyData.getRecord.maxLv)
		{
			return false;
		}
		
		return t_buyData.GetNeedGold() <= XcSingleton<GameInfoMgr>.Instance.gameData.getGold;
	}

	public bool IsCanBuyShop_mushroom()
	{
		if (0 == last_mushroom_idx)
		{
			return false;
		}

		// The same three cases as the gold check, but against seed, and a maxed entry can move on
		// to the next shop index.
		var t_buyData = GetBuyData(last_mushroom_idx);
		
		if (null == t_buyData)
		{
			ShopRecord t_record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(last_mushroom_idx);
			if (null == t_record)
			{
				return false;
			}

			return t_record.GetNeed(0) <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
		}

		if (null == t_buyData.getRecord)
		{
			return false;
		}

		if (t_buyData.level >= t_buyData.getRecord.maxLv)
		{
			// Example: with the current entry 3 maxed and max_mushrom_idx 5, record 4's GetNeed(0)
			// is compared with seed. At index 5 nothing can be bought.
			if (t_buyData.getRecord.index >= XcSingleton<TableMgr>.Instance.shopTable.max_mushrom_idx)
			{
				return false;
			}
			else
			{
				var t_new_record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(t_buyData.index + 1);
				
				if (null == t_new_record)
				{
					return false;
				}
				return t_new_record.GetNeed(0) <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
			}
		}
		
		return t_buyData.GetNeedGold() <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
	}

	public bool IsCanBuyShop_user()
	{
		if (0 == last_char_idx)
		{
			return false;
		}
		
		//user 포장마차를 살 수 있느냐
		var t_buyData = GetBuyData(last_char_idx);
		
		if (null == t_buyData)
		{
			ShopRecord t_record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(last_char_idx);
			if (null == t_record)
			{
				return false;
			}

			return t_record.GetNeed(0) <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
		}
		
		if (null == t_buyData.getRecord)
		{
			return false;
		}
		
		if (t_buyData.level >= t_buyData.getRecord.maxLv)
		{
			if (t_buyData.getRecord.index >= XcSingleton<TableMgr>.Instance.shopTable.max_char_idx)
			{
				return false;
			}
			else
			{
				var t_new_record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(t_buyData.index + 1);
				
				if (null == t_new_record)
				{
					return false;
				}
				return t_new_record.GetNeed(0) <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
			}
		}
		
		return t_buyData.GetNeedGold() <= XcSingleton<GameInfoMgr>.Instance.gameData.getSeed;
	}

	


}
