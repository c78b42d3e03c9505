// Stand-in for the maker's KM_Factory library (no registry serves it): the folder kinds of the
// folder tree and the error level.
namespace KM_Factory.ButtonUIOpenIcon
{
    /// <summary>
    /// Where ConstantValue.FOLDER_TYPE_* names the same kind, the value is the same.
    /// </summary>
    public enum FolderType
    {
        デスクトップ = 1,
        ログインユーザ = 3,
        パブリックユーザ = 4,
        コンピュータ = 5,
        物理ドライブ = 6,
        フォルダー = 7,
        光学ドライブ = 8,
        ネットワーク = 9
    }

    public enum ErrorLevel
    {
        Error = 5
    }
}
