/*
 * Drives message boxes and the loading overlay through the booted game host. It checks that a
 * button runs its callback and closes the box, and that a second OpenLoading call keeps the same
 * overlay.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void MessageBoxes_RunTheirCallbacksAndClose_LoadingOverlayOpensOnce()
	{
		GameHost host = TestGame.Boot();
		UIMsgBoxMgr boxes = UIMsgBoxMgr.instance;
		string answer = "";

		boxes.OpenMsgBox("Sure?", UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, () => answer += "ok", () => answer += "cancel");
		// The short wait lets the box finish opening before the click. Only the cancel callback
		// runs, so answer gets just "cancel".
		string shown = host.Run("wait 0.1", "click btnCancel");
		Assert.Contains("[msgbox] Sure? [btnOk] [btnCancel]", shown);
		Assert.Equal("cancel", answer);
		Assert.Null(Object.FindObjectOfType<UIMsgBox>());

		boxes.OpenMsgBox("Done", UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, () => answer += "+ok");
		Assert.Contains("[msgbox] Done [btnCenterOk]", host.Run("wait 0.1", "click btnCenterOk"));
		Assert.Equal("cancel+ok", answer);
		// The box was destroyed by the previous click, so the host finds no button to press.
		Assert.Contains("no active button named btnCenterOk", host.Run("click btnCenterOk"));

		boxes.OpenLoading();
		GameObject loading = boxes.loading;
		boxes.OpenLoading();
		Assert.Same(loading, boxes.loading);
		boxes.CloseLoading();
		host.Run("wait 0.1");
		// Unity's overloaded == treats a destroyed object as null, so this passes once
		// CloseLoading's destroy has run during the wait.
		Assert.True(null == loading);
	}
}
