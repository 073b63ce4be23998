/*
 * Base component for one HTTP request run as a coroutine. Send asks the subclass for a WWW, waits
 * for it and hands any non-empty body to ReceiveData. It then calls the failure or success hook
 * depending on the error field, and finally runs EndEvent, which closes the loading box.
 * isConnecting stays true for the whole run and is the flag HttpMgr reports. Static helpers read
 * typed values out of the dictionary MiniJSON produces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public abstract class HttpBase : MonoBehaviour
{
	public bool isConnecting = false;

	//==============================================================================================
	protected abstract void ReceiveData( WWW _www );
	protected abstract WWW GetWWW();

	//==============================================================================================
	protected Dictionary<string, object> GetData( string _text )
	{
		// A null parse result is logged and passed on as null.
		Dictionary<string, object> _data = (Dictionary<string, object>)Json.Deserialize(_text);
		if( null == _data )
		{
			Debug.LogError( "GetData()[ null == data ]" );
			return null;
		}
		return _data;
	}
	/// <summary>
	/// A null dictionary or a missing key yields _def, and a missing key is also logged.
	/// </summary>
	public static long GetData( Dictionary<string, object> _data, string _key, long _def )
	{
		if( null == _data )
		{
			return _def;
		}
		if( false == _data.ContainsKey( _key ) )
		{
			Debug.LogError( "Http_Login()[no key : " + _key );
			return _def;
		}
		// The cast unboxes the stored object, so the value must be a boxed long, which is how
		// MiniJSON stores integer numbers.
		return ((long)_data[_key]);
	}
	/// <summary>
	/// A null dictionary, a missing key or a null value all give an empty string; other values go
	/// through ToString.
	/// </summary>
	public static string GetData( Dictionary<string, object> _data, string _key )
	{
		if( null == _data )
		{
			return string.Empty;
		}
		if( false == _data.ContainsKey( _key ) )
		{
			Debug.LogError( "Http_Login()[no key : " + _key );
			return string.Empty;
		}
		if( null == _data[_key] )
			return string.Empty;
		return _data[_key].ToString();
	}

	//==============================================================================================
	protected virtual void SuccessReceive()
	{
	}
	/// <summary>
	/// The default failure hook shows string-table entry 51 with an OK button. It does nothing when
	/// the message box manager or the string table is missing.
	/// </summary>
	protected virtual void FailedReceive()
	{
		if( null != MonoSingletonBase<UIMsgBoxMgr>.instance &&
			null != XcSingleton<TableMgr>.Instance.stringTable )
		{
			MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton<TableMgr>.Instance.stringTable.GetText( 51 ), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal );		
		}
	}
	protected virtual void EndEvent()
	{
		if( null == MonoSingletonBase<UIMsgBoxMgr>.instance )
			return;
		MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
	}
	//==============================================================================================
	public IEnumerator Send()
	{
		isConnecting = true;
		WWW _www = GetWWW();
		if( _www != null )
		{
			yield return _www;
			// The body is parsed whenever it is non-empty and before the error check, so
			// ReceiveData can run for a response that also reports an error.
			if( _www.text != null && _www.text.Length > 0 )
			{
				ReceiveData( _www );
			}
			if( _www.error != null )
			{
				FailedReceive();
			}else
			{
				SuccessReceive();
			}
			_www.Dispose();
		}
		// EndEvent and the flag reset also run when GetWWW returns null, so a request that sends
		// nothing still closes the loading box.
		EndEvent();
		isConnecting = false;
	}
}
