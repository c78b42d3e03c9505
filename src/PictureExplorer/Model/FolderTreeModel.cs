/*
 * Builds the picture explorer's folder tree as nested TreeViewItemViewModel nodes. The desktop
 * root holds the OneDrive folder, the user profile, a computer node and the desktop's own
 * subfolders, and the computer node holds the user's shell folders and every logical drive. Each
 * node's expanded and checked state is looked up by path in two initializers that the constructor
 * creates and loads once, and a checked parent forces the subfolders it lists to be checked.
 * GetSubFolderTreeViewItems lists one directory and calls GetChildren for each child of an open
 * folder, so reading goes deeper only along folders that are expanded. Folder captions come from
 * the shell's localized names through Win32 calls. Errors are wrapped in ExceptionInformation with
 * a code, except that an unreadable directory yields the children found so far and a failed
 * registry read shows a message box and drops that folder.
 */
using System.IO;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Collections.Generic;

using KM_Factory.Exception;
using KM_PictureViewer.Common;
using KM_PictureViewer.Common.Model;
using KM_Factory.ButtonUIOpenIcon;
using KM_PictureViewer.PictureExplorer.ViewModel;

namespace KM_PictureViewer.PictureExplorer.Model
{
    /// <summary>
    /// 階層フォルダのモデルクラスです。
    /// </summary>
    public class FolderTreeModel
    {
        /// <summary>
        /// Used by GetPathCharacter. For a folder with a localized name it writes the resource
        /// module path into the buffer, sets the string resource id and returns 0 (S_OK); cch
        /// passes the buffer size in characters.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetLocalizedName", CharSet = CharSet.Unicode)]
        internal static extern int SHGetLocalizedName(string pszPath, StringBuilder pszResModule, ref int cch, out int pidsRes);
        /// <summary>
        /// Copies the string resource with the given id from a loaded module into the buffer, at
        /// most len characters. Returns the number of characters copied, or 0 when the string is
        /// not found.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadStringW", CharSet=CharSet.Unicode)]
        internal static extern int LoadString(IntPtr hModule, int resourceID, StringBuilder resourceValue, int len);
        /// <summary>
        /// These two flags are OR-ed for LoadLibraryEx, so the resource module is mapped only as
        /// data for reading its strings, without running its entry point or loading the modules it
        /// depends on.
        /// </summary>
        internal const uint DONT_RESOLVE_DLL_REFERENCES = 0x1;
        internal const uint LOAD_LIBRARY_AS_DATAFILE = 0x2;
        /// <summary>
        /// Loads the module named by SHGetLocalizedName. A zero handle means the load failed, and
        /// GetPathCharacter then skips the string lookup and FreeLibrary.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryExW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);
        /// <summary>
        /// Releases a handle from LoadLibraryEx; GetPathCharacter calls it only for a non-zero
        /// handle, after LoadString has copied the text out.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", ExactSpelling = true)]
        internal static extern int FreeLibrary(IntPtr hModule);
        /// <summary>
        /// Replaces %NAME% environment references, as found in shell module paths, with their
        /// values, writing at most nSize characters into lpDst; the return value is not checked by
        /// the caller.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "ExpandEnvironmentStringsW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        internal static extern uint ExpandEnvironmentStrings(string lpSrc, StringBuilder lpDst, int nSize);

        /// <summary>
        /// Gives each path a bool? checked state. Every node builder passes that value to the node
        /// unchanged, except in GetSubFolderTreeViewItems, where a checked parent overrides it.
        /// </summary>
        private CheckBoxInitializerBase checkBoxInitializer;
        /// <summary>
        /// チェックボックス表示初期化クラスのミューテータです。
        /// </summary>
        public CheckBoxInitializerBase CheckBoxInitializer
        {
            get { return checkBoxInitializer; }
        }

        /// <summary>
        /// Gives each path a plain bool expanded state. Besides being stored on the node, the
        /// parent's value decides in GetSubFolderTreeViewItems whether a new child gets its deeper
        /// levels loaded at once.
        /// </summary>
        private ExpandedFolderInitializer folderInitializer;
        /// <summary>
        /// ディレクトリ開閉初期化クラスのミューテータです。
        /// </summary>
        public ExpandedFolderInitializer FolderInitializer
        {
            get { return folderInitializer; }
        }

        /// <summary>
        /// Kept from the constructor and exposed through the property below; the nodes themselves
        /// are built with a reference to this model, not to the view model.
        /// </summary>
        private PictureExplorerViewModel pictureExplorerViewModel;
        public PictureExplorerViewModel PictureExplorerViewModel
        {
            get { return pictureExplorerViewModel; }
        }

        /// <summary>
        /// Both initializers must be loaded before any node is built, because every builder method
        /// calls their Compare. GetFolders is called here once for each, and no other method in
        /// this class loads them again.
        /// </summary>
        public FolderTreeModel(PictureExplorerViewModel pictureExplorerViewModel)
        {
            this.pictureExplorerViewModel = pictureExplorerViewModel;

            this.checkBoxInitializer = new CheckBoxInitializerBase();
            this.checkBoxInitializer.GetFolders();

            this.folderInitializer = new ExpandedFolderInitializer();
            this.folderInitializer.GetFolders();
        }


        /// <summary>
        /// ディレクトリ構造のチェックボックス選択状態をXMLファイルから取得するのメソッドです。
        /// </summary>
        /// <returns>チェックボックス情報</returns>
        public List<TreeViewItemViewModel> GetDesktopTreeViewItemViewModels()
        {
            // Builds the whole initial tree and returns a list whose only element is the desktop
            // root; all other nodes hang below it.
            List<TreeViewItemViewModel> desktopViewModels = new List<TreeViewItemViewModel>();

            //主ディレクトリの取得
            TreeViewItemViewModel desktopViewModel = GetDesktopTreeViewItemViewModel();
            desktopViewModels.Add(desktopViewModel); // デスクトップのアイコンを取得して追加

            //OneDriveを設定
            List<TreeViewItemViewModel> oneDriveViewModels = GetOneDriveFolderTreeViewItemViewModel(desktopViewModel);
            // This assignment replaces the empty list given to the root's constructor and must
            // come before the AddRange calls below, which a later assignment would discard. The
            // children end up in this order: OneDrive, user profile, computer node, then desktop
            // subfolders.
            desktopViewModel.ChildTreeViewItems = oneDriveViewModels;

            //ユーザフォルダを設定
            List<TreeViewItemViewModel> loginUserViewModels = GetLoginUserFolderTreeViewItemViewModel(desktopViewModel);
            desktopViewModel.ChildTreeViewItems.AddRange(loginUserViewModels);

            //コンピュータを設定
            List<TreeViewItemViewModel> computerViewModels = GetComputerTreeViewItemViewModel(desktopViewModel);
            desktopViewModel.ChildTreeViewItems.AddRange(computerViewModels);


            //以下Computerのサブフォルダを取得
            List<TreeViewItemViewModel> i3DObjectFolderViewModels = Get3DObjectFolderTreeViewItemViewModel(computerViewModels);
            // GetComputerTreeViewItemViewModel returns exactly one node or throws, so index 0 is
            // the computer node. Each folder getter takes the same list and uses element 0 as the
            // parent of the node it makes, returning zero or one nodes.
            computerViewModels[0].ChildTreeViewItems.AddRange(i3DObjectFolderViewModels);
            List<TreeViewItemViewModel> downloadFolderViewModels = GetDownloadFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(downloadFolderViewModels);
            List<TreeViewItemViewModel> desktopFolderViewModels = GetDesktopFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(desktopFolderViewModels);
            List<TreeViewItemViewModel> documentsFolderViewModels = GetDocumentsFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(documentsFolderViewModels);
            List<TreeViewItemViewModel> picturesFolderViewModels = GetPicturesFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(picturesFolderViewModels);
            List<TreeViewItemViewModel> videosFolderViewModels = GetVideosFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(videosFolderViewModels);
            List<TreeViewItemViewModel> musicFolderViewModels = GetMusicFolderTreeViewItemViewModel(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(musicFolderViewModels);

            // Drives are appended after the named folders, so they follow them under the computer
            // node. Each getter's list is added as it is, so these entries keep call order and are
            // not sorted the way listed subfolders are.
            List<TreeViewItemViewModel> logicalDriveViewModels = GetLogicalDriveTreeViewItemViewModels(computerViewModels);
            computerViewModels[0].ChildTreeViewItems.AddRange(logicalDriveViewModels);

            // Added last, so the folders inside the desktop path follow the virtual entries. They
            // arrive sorted, with their own subfolders already loaded.
            List<TreeViewItemViewModel> desktopSubFolders = GetDesktopSubFolderTreeViewItems(desktopViewModel);
            desktopViewModel.ChildTreeViewItems.AddRange(desktopSubFolders);
            return desktopViewModels;
        }

        /// <summary>
        /// デスクトップビューモデルを取得するのメソッドです。
        /// </summary>
        /// <returns>デスクトップビューモデル</returns>
        public TreeViewItemViewModel GetDesktopTreeViewItemViewModel()
        {
            try
            {
                // The root is created expanded regardless of saved state and with a null parent.
                // Only its checked state comes from the saved data, keyed by the desktop path.
                String path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                //初期化処理を追加
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel desktopViewModel = new TreeViewItemViewModel(true, isChecked, (int)FolderType.デスクトップ, ConstantValue.DESKTOP, path, null, new List<TreeViewItemViewModel>(), this); // デスクトップのアイコンを取得して追加
                return desktopViewModel;
            }
            catch (ExceptionInformation except)
            {
                // An ExceptionInformation passes through unchanged, so errors are not wrapped
                // twice. Any other exception becomes FolderTreeModel_001 below.
                throw except;
            }
            catch (Exception ex)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error,"FolderTreeModel_001", "デスクトップフォルダのCustumTreeViewItemViewModelを取得で例外発生", ex);  
            }
        }
        /// <summary>
        /// ログインユーザのOneDriveディレクトリ構造ビューを取得するのメソッドです
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetOneDriveFolderTreeViewItemViewModel(TreeViewItemViewModel desktopViewModel)
        {
            try
            {
                List<TreeViewItemViewModel> oneDriveViewModels = new List<TreeViewItemViewModel>();
                // The OneDrive path is built by appending to the profile path whether or not the
                // folder exists. When it does not exist, GetDirectories fails inside
                // GetSubFolderTreeViewItems, whose inner catch returns an empty list, so the node
                // is shown but has no children.
                string path = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)) + "\\OneDrive";

                // Unlike the desktop root, this node takes its expanded state from saved data, and
                // its parent is the desktop node passed in.
                TreeViewItemViewModel oneDriveViewModel = new TreeViewItemViewModel(folderInitializer.Compare(path), checkBoxInitializer.Compare(path), (int)FolderType.フォルダー, "OneDrive", path, desktopViewModel, new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> oneDriveChildViewModels = GetSubFolderTreeViewItems(oneDriveViewModel);
                oneDriveViewModel.ChildTreeViewItems = oneDriveChildViewModels;
                oneDriveViewModels.Add(oneDriveViewModel);

                return oneDriveViewModels;
            }
            catch (Exception exceptionInfo)
            {
                // This catch takes every exception, including an ExceptionInformation thrown by
                // the subfolder listing, and wraps it again under this code with the desktop path
                // added to the message.
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_010", "ログインユーザのサブフォルダの検索でエラー \n" + desktopViewModel.FullPath, exceptionInfo);
            }
        }

        /// <summary>
        /// ログインユーザのディレクトリ構造ビューを取得するのメソッドです
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetLoginUserFolderTreeViewItemViewModel(TreeViewItemViewModel desktopViewModel)
        {
            try
            {
                List<TreeViewItemViewModel> loginUserViewModels = new List<TreeViewItemViewModel>();
                string path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                string folderName = new DirectoryInfo(path).Name;

                TreeViewItemViewModel loginUserViewModel = new TreeViewItemViewModel(folderInitializer.Compare(path), checkBoxInitializer.Compare(path), (int)FolderType.ログインユーザ, folderName, path, desktopViewModel, new List<TreeViewItemViewModel>(), this);
                // Lists the profile's direct subfolders. If the profile is saved as expanded, each
                // of them also gets its next levels through GetChildren.
                List<TreeViewItemViewModel> loginUserChildViewModels = GetSubFolderTreeViewItems(loginUserViewModel);
                loginUserViewModel.ChildTreeViewItems = loginUserChildViewModels;
                loginUserViewModels.Add(loginUserViewModel);

                return loginUserViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_002", "ログインユーザのサブフォルダの検索でエラー \n" + desktopViewModel.FullPath, exceptionInfo);
            }
        }

        /// <summary>
        /// パブリックユーザのディレクトリ構造ビューを取得するのメソッドです
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetPublicUserFolderTreeViewItemViewModel(TreeViewItemViewModel desktopViewModel)
        {
            try
            {
                List<TreeViewItemViewModel> publicUserViewModels = new List<TreeViewItemViewModel>();
                // The public folder is read from the system, so it follows the system drive and a
                // moved Users folder.
                string path = Environment.GetEnvironmentVariable("PUBLIC");
                // If PUBLIC is not set, path is null, the DirectoryInfo constructor throws and the
                // catch below turns the error into an ExceptionInformation. In this class the
                // method is called from GetChildren and GetChild for a desktop node, not from the
                // initial build.
                string folderName = new DirectoryInfo(path).Name;

                TreeViewItemViewModel publicUserViewModel = new TreeViewItemViewModel(folderInitializer.Compare(path), checkBoxInitializer.Compare(path), (int)FolderType.パブリックユーザ, folderName, path, desktopViewModel, new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> publicUserChildViewModels = GetSubFolderTreeViewItems(publicUserViewModel);
                publicUserViewModel.ChildTreeViewItems = publicUserChildViewModels;
                publicUserViewModels.Add(publicUserViewModel);

                return publicUserViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_002", "ログインユーザのサブフォルダの検索でエラー \n" + desktopViewModel.FullPath, exceptionInfo);
            }
        }

        /// <summary>
        /// コンピュータのディレクトリ構造ビューを取得するのメソッドです
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetComputerTreeViewItemViewModel(TreeViewItemViewModel desktopViewModel)
        {
            try
            {
                // The computer node has no real folder: ConstantValue.COMPUTER is both its caption
                // and its path key, so its checked state is stored under that constant. It is
                // always built expanded and with no children; the callers fill those in.
                bool? isChecked = checkBoxInitializer.Compare(ConstantValue.COMPUTER);
                TreeViewItemViewModel computerViewModel = new TreeViewItemViewModel(true, isChecked, (int)FolderType.コンピュータ, ConstantValue.COMPUTER, ConstantValue.COMPUTER, desktopViewModel, new List<TreeViewItemViewModel>(), this);
                return new List<TreeViewItemViewModel>() { computerViewModel };
            }
            catch (ExceptionInformation exceptionInfo)
            {
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_003", "コンピュータの物理ドライブの検索でエラー \n" + desktopViewModel.FullPath, exceptionInfo);
            }
        }


        /// <summary>
        /// 「3Dオブジェクト」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> Get3DObjectFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                // Returns a list so the caller can AddRange it whether or not a node was made:
                // empty when no path was found, otherwise one node.
                List<TreeViewItemViewModel> _3DObjectFolderViewModels = new List<TreeViewItemViewModel>();

                // 3Dオブジェクトフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    // Reads the user's current location for this shell folder from the per-user
                    // registry, so a moved folder is followed. GetValue without options also
                    // expands environment references such as %USERPROFILE% in expandable values.
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // A missing value returns null, so the cast gives a null path, not "".
                    valueName = @"{31C0DD25-9439-4F12-BF41-7FF4EDA38722}";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    // If the key is missing, the user sees a message box and path stays "".
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                // A missing value or a failed read leaves no path, and the folder then gets no
                // node, so the rest of the tree is still built.
                if (string.IsNullOrEmpty(path))
                    return _3DObjectFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                // The caption is a fixed string here, not the shell's localized name that listed
                // subfolders get. The parent is element 0 of the list passed in, which is the
                // computer node.
                TreeViewItemViewModel _3DObjectFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "3D Object", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> _3DObjectFolderChildViewModels = GetSubFolderTreeViewItems(_3DObjectFolderViewModel);
                _3DObjectFolderViewModel.ChildTreeViewItems = _3DObjectFolderChildViewModels;

                _3DObjectFolderViewModels.Add(_3DObjectFolderViewModel);

                return _3DObjectFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                // Wraps every failure outside the registry read, including one from listing the
                // folder's subfolders.
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_010", "3D Objectのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「ダウンロード」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetDownloadFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> downloadFolderViewModels = new List<TreeViewItemViewModel>();

                // ダウンロードフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // Same key as the 3D folder lookup; only the value name and the caption
                    // differ. Each later folder getter follows this pattern.
                    valueName = @"{374DE290-123F-4565-9164-39C4925E467B}";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    // MessageBox.Show is modal, so building the tree waits until the user closes
                    // it; the remaining getters still run afterwards.
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return downloadFolderViewModels;

                // The saved expanded state decides whether this folder's children also get their
                // own levels loaded when GetSubFolderTreeViewItems lists them.
                bool isExpanded = this.folderInitializer.Compare(path);
                // Checked state is looked up directly, not inherited. Only folders listed by
                // GetSubFolderTreeViewItems follow a checked parent, so these nodes do not copy
                // the state of a checked computer node.
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel downloadFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "ダウンロード", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> downloadFolderChildViewModels = GetSubFolderTreeViewItems(downloadFolderViewModel);
                downloadFolderViewModel.ChildTreeViewItems = downloadFolderChildViewModels;

                downloadFolderViewModels.Add(downloadFolderViewModel);

                return downloadFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「デスクトップ」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetDesktopFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> desktopFolderViewModels = new List<TreeViewItemViewModel>();

                // デスクトップフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // This is the folder the desktop root also points at, here read from the
                    // registry rather than from Environment.GetFolderPath, so its contents appear
                    // under both the root and the computer node.
                    valueName = @"Desktop";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return desktopFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                // The node's subfolders are loaded right away, so they show up before the user
                // opens it.
                TreeViewItemViewModel desktopFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "デスクトップ", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> desktopFolderChildViewModels = GetSubFolderTreeViewItems(desktopFolderViewModel);
                desktopFolderViewModel.ChildTreeViewItems = desktopFolderChildViewModels;

                desktopFolderViewModels.Add(desktopFolderViewModel);

                return desktopFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「ドキュメント」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetDocumentsFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> documentsFolderViewModels = new List<TreeViewItemViewModel>();

                // ドキュメントフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // Documents location, read the same way as the folders above.
                    valueName = @"Personal";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return documentsFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel documentsFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "ドキュメント", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> documentsFolderChildViewModels = GetSubFolderTreeViewItems(documentsFolderViewModel);
                documentsFolderViewModel.ChildTreeViewItems = documentsFolderChildViewModels;

                documentsFolderViewModels.Add(documentsFolderViewModel);

                return documentsFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「ピクチャ」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetPicturesFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> picturesFolderViewModels = new List<TreeViewItemViewModel>();

                // ピクチャフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // Pictures location; the node is built like the other named folders, with a
                    // fixed caption.
                    valueName = @"My Pictures";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return picturesFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel picturesFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "ピクチャ", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> picturesFolderChildViewModels = GetSubFolderTreeViewItems(picturesFolderViewModel);
                picturesFolderViewModel.ChildTreeViewItems = picturesFolderChildViewModels;

                picturesFolderViewModels.Add(picturesFolderViewModel);

                return picturesFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「ビデオ」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetVideosFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> videosFolderViewModels = new List<TreeViewItemViewModel>();

                // ビデオフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // Videos location, read from the same key.
                    valueName = @"My Video";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return videosFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel videosFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "ビデオ", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> videosFolderChildViewModels = GetSubFolderTreeViewItems(videosFolderViewModel);
                videosFolderViewModel.ChildTreeViewItems = videosFolderChildViewModels;

                videosFolderViewModels.Add(videosFolderViewModel);

                return videosFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 「ミュージック」ビューを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetMusicFolderTreeViewItemViewModel(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                List<TreeViewItemViewModel> musicFolderViewModels = new List<TreeViewItemViewModel>();

                // ミュージックフォルダを設定
                #region システムからパスを取得
                string regKeyName;
                string valueName;

                string path = "";

                try
                {
                    regKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
                    // Music location, the last named folder before the drives.
                    valueName = @"My Music";

                    //パスレジストリキーを開く
                    RegistryKey regKey = Registry.CurrentUser.OpenSubKey(regKeyName, false);

                    //パスを取得
                    path = (string)regKey.GetValue(valueName);

                    //レジストリキーを閉じる
                    regKey.Close();
                }
                catch (Exception exceptionInfo)
                {
                    MessageBox.Show(exceptionInfo.Message);
                }
                #endregion

                if (string.IsNullOrEmpty(path))
                    return musicFolderViewModels;

                bool isExpanded = this.folderInitializer.Compare(path);
                bool? isChecked = checkBoxInitializer.Compare(path);

                TreeViewItemViewModel musicFolderViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, "ミュージック", path, computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                List<TreeViewItemViewModel> musicFolderChildViewModels = GetSubFolderTreeViewItems(musicFolderViewModel);
                musicFolderViewModel.ChildTreeViewItems = musicFolderChildViewModels;

                musicFolderViewModels.Add(musicFolderViewModel);

                return musicFolderViewModels;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_011", "ダウンロードフォルダのサブフォルダの検索でエラー ", exceptionInfo);
            }
        }

        /// <summary>
        /// 物理ドライブを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetLogicalDriveTreeViewItemViewModels(List<TreeViewItemViewModel> computerTreeViewItemViewModels)
        {
            try
            {
                // 物理ドライブ展開
                #region 物理ドライブ展開
                List<TreeViewItemViewModel> logicalDriveViewItems = new List<TreeViewItemViewModel>();
                // Directory.GetLogicalDrives returns roots such as "C:\". Each root becomes one
                // node in that order, and the raw root string is both the node's path and the key
                // for its saved states.
                foreach (string drive in Directory.GetLogicalDrives())
                {
                    DriveInfo driveInfo = new DriveInfo(drive);

                    // Trim('\\') drops the trailing backslash, so "C:\" gives the suffix " (C:)".
                    // Both A: tests compare against this suffix rather than the root.
                    string driveName = " (" + drive.Trim('\\') + ")";
                    string generalName;
                    // A: gets a fixed caption without asking IsReady. Together with the
                    // short-circuit test further down, IsReady is never read for that drive.
                    if (driveName == " (A:)")
                    {
                        generalName = "Floppy Disk Drive";
                    }
                    else if (driveInfo.DriveType == DriveType.CDRom)
                    {
                        // An optical drive with a disc shows the disc's label, which may be empty
                        // and so leave just " (E:)". Without a disc it gets the fixed caption.
                        if (driveInfo.IsReady)
                        {
                            generalName = driveInfo.VolumeLabel;
                        }
                        else
                        {
                            generalName = "Optical Disk Drive";
                        }
                    }
                    else
                    {
                        if (driveInfo.IsReady)
                        {
                            // For example, a ready drive labelled "Data" becomes "Data (D:)", and
                            // one with no label becomes "ローカル ディスク (C:)".
                            if (driveInfo.VolumeLabel == "")
                            {
                                generalName = "ローカル ディスク";
                            }
                            else
                            {
                                generalName = driveInfo.VolumeLabel;
                            }
                        }
                        else
                        {
                            // A drive that is not ready gets an empty caption, so only its suffix,
                            // such as " (F:)", is shown.
                            generalName = "";
                        }
                    }
                    bool isExpanded = folderInitializer.Compare(drive);
                    bool? isChecked = checkBoxInitializer.Compare(drive);

                    TreeViewItemViewModel logicalDriveViewModel;
                    // The two constructions differ only in folder type, which keeps optical drives
                    // apart from the others.
                    if (driveInfo.DriveType == DriveType.CDRom)
                    {
                        logicalDriveViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.光学ドライブ, generalName + driveName, drive,
                            computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                    }
                    else
                    {
                        logicalDriveViewModel = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.物理ドライブ, generalName + driveName, drive,
                            computerTreeViewItemViewModels[0], new List<TreeViewItemViewModel>(), this);
                    }
                    // Subfolders are read only for ready drives other than A:. Every other drive
                    // stays in the list with the empty child list from its constructor.
                    if (driveName != " (A:)" && driveInfo.IsReady)
                    {
                        logicalDriveViewModel.ChildTreeViewItems = GetSubFolderTreeViewItems(logicalDriveViewModel);
                    }
                    logicalDriveViewItems.Add(logicalDriveViewModel);
                }
                return logicalDriveViewItems;    
                #endregion
            }
            catch (ExceptionInformation exceptionInfo)
            {
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_004", "コンピュータの物理ドライブの検索でエラー", exceptionInfo);
            }
        }

        /// <summary>
        /// ネットワークドライブを取得するのメソッドです。
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetNetworkDriveItems()
        {
            try
            {
                List<TreeViewItemViewModel> networkDriveItems = new List<TreeViewItemViewModel>();
                
                Environment.GetFolderPath(Environment.SpecialFolder.NetworkShortcuts);

                return networkDriveItems;
            }
            catch (ExceptionInformation exceptionInfo)
            {
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_005", "ネットワークドライブの検索でエラー", exceptionInfo);
            }
        }

        /// <summary>
        /// デスクトップのサブフォルダのディレクトリ構造ビューを取得するのメソッドです
        /// </summary>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetDesktopSubFolderTreeViewItems(TreeViewItemViewModel desktopViewModel)
        {
            try
            {
                // Reads two levels: the folders directly in the node's path, then each one's own
                // subfolders. The second step replaces any children the first call set through its
                // recursion. Used for the desktop and for network nodes.
                List<TreeViewItemViewModel> desktopSubFolders = GetSubFolderTreeViewItems(desktopViewModel);
                foreach (TreeViewItemViewModel subFolder in desktopSubFolders)
                {
                    List<TreeViewItemViewModel> subSubItems = GetSubFolderTreeViewItems(subFolder);
                    subFolder.ChildTreeViewItems = subSubItems;
                }

                return desktopSubFolders;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_006", "デスクトップのサブフォルダの検索でエラー \n" + desktopViewModel.FullPath, exceptionInfo);
            }
        }

        /// <summary>
        /// ディレクトリのサブフォルダを取得のメソッドです。
        /// </summary>
        /// <param name="viewModel">親フォルダの選択状態ビューモデル</param>
        /// <returns>ディレクトリ構造ビューコレクション</returns>
        public List<TreeViewItemViewModel> GetSubFolderTreeViewItems(TreeViewItemViewModel viewModel)
        {
            try
            {
                List<TreeViewItemViewModel> subItems = new List<TreeViewItemViewModel>();
                // The DirectoryInfo constructor throws on an empty or malformed path. That error
                // is turned into FolderTreeModel_008 by the outer catch rather than the inner one.
                DirectoryInfo info = new DirectoryInfo(viewModel.FullPath);

                try
                {
                    // GetDirectories lists only direct subfolders. An access or missing-folder
                    // error anywhere in this loop goes to the inner catch below, not to the outer
                    // one.
                    foreach (DirectoryInfo subInfo in info.GetDirectories())
                    {
                        bool isExpanded = folderInitializer.Compare(subInfo.FullName);
                        bool? isChecked;
                        // A checked parent forces every child to true. A parent that is unchecked
                        // or null leaves each child to its saved state; the comparison is with
                        // true, so null is not passed down.
                        if (viewModel.IsChecked == true)
                        {
                            isChecked = true;
                        }
                        else
                        {
                            isChecked = checkBoxInitializer.Compare(subInfo.FullName);
                        }

                        // Caption from the shell's localized name, falling back to the directory
                        // name.
                        var folderName = GetPathCharacter(subInfo);

                        TreeViewItemViewModel subViewItem = new TreeViewItemViewModel(isExpanded, isChecked, (int)FolderType.フォルダー, folderName, subInfo.FullName, viewModel, new List<TreeViewItemViewModel>(), this);
                        // When the parent is open, GetChildren loads this child's subfolders and
                        // one more level, and those calls come back here. For example, if C:\ is
                        // open and C:\A is closed, C:\A gets its subfolders, each of those gets
                        // its own, and the walk stops there.
                        if (viewModel.IsExpanded)
                        {
                            List<TreeViewItemViewModel> subSubItems = GetChildren(subViewItem);
                            subViewItem.ChildTreeViewItems = subSubItems;
                        }


                        subItems.Add(subViewItem);
                    }

                    //ソートを追加
                    subItems.Sort(new PathCharacterComparer());

                    return subItems;
                }
                catch (Exception exceptionInfo)
                {
                    // The message goes to the console and the error is swallowed, so an unreadable
                    // folder just shows fewer or no children and the caller never sees an
                    // exception.
                    System.Console.Out.WriteLine(exceptionInfo.Message);
                    return subItems;
                }
            }
            catch (ExceptionInformation exceptionInfo)
            {
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error, "FolderTreeModel_008", "サブフォルダの検索でエラー \n" + viewModel.FullPath, exceptionInfo);
            }
        }

        /// <summary>
        /// ディレクトリの表示名を取得するのメソッドです。
        /// </summary>
        /// <param name="info">カレントフォルダのディレクトリ情報オブジェクト</param>
        /// <returns>ディレクトリの表示項目名</returns>
        private string GetPathCharacter(DirectoryInfo info)
        {
            // This one path is shown by its plain directory name, without asking the shell.
            if (info.FullName == "C:\\Documents and Settings")
                return info.Name;

            // resulting string
            StringBuilder resource = new StringBuilder(500);
            int capacity = resource.Capacity;

            int resourceId;

            // A zero result means success. The buffer then holds a module reference, which may
            // contain a %SystemRoot%-style variable, and resourceId holds the string's id in that
            // module.
            if (FolderTreeModel.SHGetLocalizedName(info.FullName, resource, ref capacity, out resourceId) == 0)
            {
                // ToString makes a separate string first, so the source and the destination of the
                // expansion are not the same memory.
                FolderTreeModel.ExpandEnvironmentStrings(resource.ToString(), resource, resource.Capacity);

                // Loads the module as data only, just to read one string resource.
                IntPtr module = FolderTreeModel.LoadLibraryEx(resource.ToString(), IntPtr.Zero, FolderTreeModel.DONT_RESOLVE_DLL_REFERENCES | FolderTreeModel.LOAD_LIBRARY_AS_DATAFILE);
                if (module != IntPtr.Zero)
                {
                    // LoadString overwrites resource with the localized name. If the id is not
                    // found, it returns 0 and the buffer, still holding the module path, is
                    // emptied.
                    if (FolderTreeModel.LoadString(module, resourceId, resource, resource.Capacity) == 0)
                        resource.Clear();
                    // Freed only after LoadString has copied the text into the builder, so the
                    // result does not depend on the module staying loaded.
                    FolderTreeModel.FreeLibrary(module);
                }
            }

            // An empty buffer means no localized name was found, so the folder shows its directory
            // name, such as "Photos".
            if (resource.ToString() == string.Empty)
                return info.Name;
            else
                return resource.ToString();
        }


        /// <summary>
        /// ビューモデル情報から当該ディレクトリの子フォルダを取得するのメソッドです。
        /// </summary>
        /// <param name="viewModel">フォルダの選択状態</param>
        /// <returns>フォルダ検索条件オブジェクトコレクション</returns>
        public List<TreeViewItemViewModel> GetChildren(TreeViewItemViewModel viewModel)
        {
            try
            {
                // Chooses the children by folder type: the desktop and the computer get their
                // fixed entries, and every other node gets its real subfolders two levels deep.
                List<TreeViewItemViewModel> subItems = new List<TreeViewItemViewModel>();
                // 引数viewModelのフォルダが、デスクトップ（ルートフォルダ）と等しい場合
                if (viewModel.FolderType == (int)FolderType.デスクトップ)
                {
                    // For a desktop node the children are the profile, the public folder, the
                    // computer with its drives, and the desktop subfolders. OneDrive and the named
                    // shell folders that the initial build adds are not part of this list.
                    subItems.AddRange(GetLoginUserFolderTreeViewItemViewModel(viewModel));
                    subItems.AddRange(GetPublicUserFolderTreeViewItemViewModel(viewModel));
                    List<TreeViewItemViewModel> computerViewModels = GetComputerTreeViewItemViewModel(viewModel);
                    // The drives are attached to the computer node here, before it is added, so
                    // the node arrives with its children.
                    computerViewModels[0].ChildTreeViewItems = GetLogicalDriveTreeViewItemViewModels(computerViewModels);
                    subItems.AddRange(computerViewModels);
                    subItems.AddRange(GetDesktopSubFolderTreeViewItems(viewModel));
                }
                // 引数viewModeのフォルダが、ネットワークフォルダと等しい場合
                else if (viewModel.FolderType == (int)FolderType.ネットワーク)
                {
                    // A network node is read like the desktop: its path's subfolders, two levels
                    // deep.
                    subItems.AddRange(GetDesktopSubFolderTreeViewItems(viewModel));
                }
                // 引数viewModeのフォルダが、コンピュータ（ルートフォルダ）と等しい場合
                else if (viewModel.FolderType == (int)FolderType.コンピュータ)
                {
                    // コンピュータビューを追加して取得（コンピュータ配下の物理ドライブ情報を取得するのに必要。）
                    List<TreeViewItemViewModel> computerViewModels = new List<TreeViewItemViewModel>() { viewModel };

                    // The node itself is element 0 of the list, so each getter makes its new node
                    // a child of it.
                    subItems.AddRange(Get3DObjectFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDownloadFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDesktopFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDocumentsFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetPicturesFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetVideosFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetMusicFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetLogicalDriveTreeViewItemViewModels(computerViewModels));
                }
                else
                {
                    // Lists the real subfolders and loads one more level for each, replacing any
                    // children GetSubFolderTreeViewItems set through its own recursion.
                    foreach (TreeViewItemViewModel subViewModel in GetSubFolderTreeViewItems(viewModel))
                    {
                        List<TreeViewItemViewModel> subSubItems = GetSubFolderTreeViewItems(subViewModel);
                        subViewModel.ChildTreeViewItems = subSubItems;
                        subItems.Add(subViewModel);
                    }
                }

                return subItems;
            }
            catch (ExceptionInformation exceptionInfo)
            {
                // Wrapped errors pass through; anything else becomes FolderTreeModel_009.
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error,"FolderTreeModel_009","サブフォルダの検索で例外発生", exceptionInfo);
            }
        }

        /// <summary>
        /// ビューモデル情報から当該ディレクトリの直下1階層の子フォルダを取得するのメソッドです。
        /// </summary>
        /// <param name="viewModel">フォルダの選択状態</param>
        /// <returns>フォルダ検索条件オブジェクトコレクション</returns>
        public List<TreeViewItemViewModel> GetChild(TreeViewItemViewModel viewModel)
        {
            try
            {
                List<TreeViewItemViewModel> subItems = new List<TreeViewItemViewModel>();
                // 引数viewModelのフォルダが、デスクトップ（ルートフォルダ）と等しい場合
                if (viewModel.FolderType == (int)FolderType.デスクトップ)
                {
                    subItems.AddRange(GetLoginUserFolderTreeViewItemViewModel(viewModel));
                    subItems.AddRange(GetPublicUserFolderTreeViewItemViewModel(viewModel));
                    List<TreeViewItemViewModel> computerViewModels = GetComputerTreeViewItemViewModel(viewModel);
                    computerViewModels[0].ChildTreeViewItems = GetLogicalDriveTreeViewItemViewModels(computerViewModels);
                    subItems.AddRange(computerViewModels);
                    subItems.AddRange(GetDesktopSubFolderTreeViewItems(viewModel));
                }
                // 引数viewModeのフォルダが、ネットワークフォルダと等しい場合
                else if (viewModel.FolderType == (int)FolderType.ネットワーク)
                {
                    subItems.AddRange(GetDesktopSubFolderTreeViewItems(viewModel));
                }
                // 引数viewModeのフォルダが、コンピュータ（ルートフォルダ）と等しい場合
                else if (viewModel.FolderType == (int)FolderType.コンピュータ)
                {
                    // コンピュータビューを追加して取得（コンピュータ配下の物理ドライブ情報を取得するのに必要。）
                    List<TreeViewItemViewModel> computerViewModels = new List<TreeViewItemViewModel>() { viewModel };

                    subItems.AddRange(Get3DObjectFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDownloadFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDesktopFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetDocumentsFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetPicturesFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetVideosFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetMusicFolderTreeViewItemViewModel(computerViewModels));
                    subItems.AddRange(GetLogicalDriveTreeViewItemViewModels(computerViewModels));
                }
                else
                {
                    // The loop ends after its first pass, so only the first subfolder in sorted
                    // order is returned, with its own subfolders loaded. A folder with no
                    // subfolders gives an empty list.
                    foreach (TreeViewItemViewModel subViewModel in GetSubFolderTreeViewItems(viewModel))
                    {
                        List<TreeViewItemViewModel> subSubItems = GetSubFolderTreeViewItems(subViewModel);
                        subViewModel.ChildTreeViewItems = subSubItems;
                        subItems.Add(subViewModel);
                        break;
                    }
                }

                return subItems;
            }
            catch (ExceptionInformation exceptionInfo)
            {
                throw exceptionInfo;
            }
            catch (Exception exceptionInfo)
            {
                throw new ExceptionInformation((int)ErrorLevel.Error,"FolderTreeModel_009","サブフォルダの検索で例外発生", exceptionInfo);
            }
        }
    }
}
