/*
 * Lays out the mission slots for a wave. For waves whose find type is one-by-one, it also steps
 * through the slots in order. Open binds each slot to an entry of the logic's wave list and sets
 * where the slot moves when closed. Find, given the slot just found, starts the next slot and
 * makes it the logic's current stage slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayMisstionList : MonoBehaviour
{
	public UIPlayMisstionSlot[] slotList;
    public Transform            centerPos;


	public void Open(int _waveIndex)
	{
        // find이  어떻게 되어있는지에 따라 처리를 다르게 한다
        bool isCheckOnlyOne = false;
        // The find type comes from the map's select record for this wave. With no record, the
        // normal layout is used.
        SelectRecord selectRecord = GameBaseMgr.Instance.getMapRecord.GetSelectRecord( _waveIndex );
        if( null != selectRecord )
        {
            if( selectRecord.find_type == eFIND_TYPE.onebyone )
            {
                isCheckOnlyOne = true;
            }
        }


        for (int i = 0; i < slotList.Length; ++i)
        {
            // Slots past the length of the logic's wave list are not opened; an error is logged
            // and the loop stops.
            if( MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Count <= i )
            {
                Debug.LogError( "UIPlayMisstionList::Open()[GameLogicMgr.instance.waveRightList.Count <= i] : " + i );
                break;
            }

            slotList[i].Open( MonoSingletonBase<GameLogicMgr>.instance.waveRightList[i] );

            // One-by-one: each slot exits 300 units right and starts at the center marker's x, and
            // each model sits 7 units left of the first slot. Only the first slot starts moving
            // now.
            if( isCheckOnlyOne )
            {
                slotList[i].closeMovePos = slotList[i].transform.position + Vector3.right * 300.0f;
                slotList[i].startPos = slotList[i].transform.position;
                slotList[i].startPos.x = centerPos.position.x;
                slotList[i].model.transform.position = slotList[0].transform.position + Vector3.left * 7.0f;

                if( 0 == i )
				{
					slotList [i].RunAniPlay ();
                    slotList [i].m_state = UIPlayMisstionSlot.eSTATE.START_MOVE;
                    MonoSingletonBase<GameLogicMgr>.instance.currentStageSlot = MonoSingletonBase<GameLogicMgr>.instance.waveRightList[i];
				}
            }
            else
            {
                // Otherwise the first two slots exit to the right and the rest to the left.
                if (i < 2)
                {
                    slotList[i].closeMovePos = slotList[i].transform.position + Vector3.right * 300.0f;
                }
                else
                {
                    slotList[i].closeMovePos = slotList[i].transform.position + Vector3.left * 300.0f;
                }
            }
        }
	}
    /// <summary>
    /// Reads the logic's current select record, not the map record used in Open. If the found slot
    /// is the last one, or none matches, nothing starts.
    /// </summary>
    public void Find( StageSlot _slot )
    {
        if (null == MonoSingletonBase<GameLogicMgr>.instance.curSelectRecord)
            return;
        if( MonoSingletonBase<GameLogicMgr>.instance.curSelectRecord.find_type != eFIND_TYPE.onebyone )
            return;

        bool isFound = false;
        for( int i = 0; i < slotList.Length; ++i )
        {
            if( true == isFound )
            {
                slotList [i].RunAniPlay ();
                slotList [i].m_state = UIPlayMisstionSlot.eSTATE.START_MOVE;
                MonoSingletonBase<GameLogicMgr>.instance.currentStageSlot = slotList[i].mapwavedata;
                return;
            }

            if( slotList[i].mapwavedata == _slot )
            {
                isFound = true;
            }
        }

    }

    // Use this for initialization
    void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
