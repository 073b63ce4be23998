/*
 * Scene singleton, also run in edit mode, that holds one stage per wave. It opens the requested
 * stage, records it as currentStage and closes every other stage. An index past the list is logged
 * and changes nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StageMgr : MonoSingletonBase<StageMgr>
{
	public Stage[] stageWaveList;
	[HideInInspector]
	public Stage currentStage;

	//==============================================================================================
	public void OpenWave( int _index )
	{
		if( stageWaveList.Length <= _index )
		{
			Debug.LogError( "StageMgr::OpenWave()[ stageWaveList.Length <= _index ]" );
			return;
		}
		for( int i = 0; i < stageWaveList.Length; ++i )
		{
			Stage _stage = stageWaveList[i];
			// Null entries are skipped, so they are neither opened nor closed.
			if( null == _stage )
				continue;
			if( i == _index )
			{
				currentStage = _stage;
				_stage.Open();
			}else
			{
				_stage.Close();
			}
		}
	}
} 
