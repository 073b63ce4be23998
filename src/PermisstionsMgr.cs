/// <summary>
/// Storage permission for saving and sharing screenshots; asks the player when it is not granted.
/// </summary>
public class PermisstionsMgr : XcSingleton<PermisstionsMgr>
{
    const string storage_permission = "android.permission.WRITE_EXTERNAL_STORAGE";

    public bool CheckPermission()
    {
        if (AndroidPermissionsManager.IsPermissionGranted(storage_permission))
            return true;

        AndroidPermissionsManager.RequestPermission(storage_permission);
        return AndroidPermissionsManager.IsPermissionGranted(storage_permission);
    }
}
