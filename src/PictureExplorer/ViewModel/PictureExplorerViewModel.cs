/*
 * Holds the folder tree and two picture lists, one for the selected folder and one for all checked
 * folders, plus a status line counting both. Reset saves the old tree model's states, rereads the
 * extension and sub-folder options, builds a new FolderTreeModel around this object and refills
 * both lists. Tree items call the two searches when they are checked or selected. Each search
 * replaces its list with a new one and raises PropertyChanged for it and for StatusText.
 */
using System;
using System.Collections.Generic;

using KM_Factory.Exception;

using KM_PictureViewer.Common;
using KM_PictureViewer.Common.Model;
using KM_PictureViewer.Common.ViewModel;
using KM_PictureViewer.Option;
using KM_PictureViewer.PictureExplorer.Model;

namespace KM_PictureViewer.PictureExplorer.ViewModel
{
    /// <summary>
    /// フォルダーツリーと画像一覧のビューモデルクラスです。
    /// </summary>
    public class PictureExplorerViewModel : ViewModelAbstract
    {
        /// <summary>
        /// Replaced by each successful Reset. Its two initializers hold the expanded and checked
        /// folders, and SearchCheckedPictures reads the checked ones.
        /// </summary>
        private FolderTreeModel folderTreeModel;

        /// <summary>
        /// option/picure-list/search の検索する拡張子とサブフォルダ検索の有無
        /// </summary>
        private string[] extensions;
        /// <summary>
        /// Set in Reset and used by every search until the next Reset. The selected-folder search
        /// ignores searchSubFolder.
        /// </summary>
        private bool searchSubFolder;

        private List<TreeViewItemViewModel> treeViewItems = new List<TreeViewItemViewModel>();
        /// <summary>
        /// フォルダーツリーのルート（デスクトップ）を取得します。
        /// </summary>
        public List<TreeViewItemViewModel> TreeViewItems
        {
            get { return treeViewItems; }
        }

        private List<Picture> checkedPictures = new List<Picture>();
        /// <summary>
        /// チェックされているフォルダの画像を取得します。
        /// </summary>
        public List<Picture> CheckedPictures
        {
            get { return checkedPictures; }
        }

        private List<Picture> selectedPictures = new List<Picture>();
        /// <summary>
        /// 選択されているフォルダの画像を取得します。
        /// </summary>
        public List<Picture> SelectedPictures
        {
            get { return selectedPictures; }
        }

        /// <summary>
        /// Empty means no folder is selected, and SearchSelectedPictures then skips the search.
        /// Reset passes the kept value back, so the last folder's list is refreshed.
        /// </summary>
        private string selectedFolder = string.Empty;
        /// <summary>
        /// ステータスバーの表示を取得します。
        /// </summary>
        public string StatusText
        {
            get
            {
                // With folder C:\p, 3 selected and 5 checked pictures, this reads the path, then
                // the selected count 3, then the checked count 5. With no selection it starts with
                // the spaces.
                return selectedFolder + "    選択フォルダの画像: " + selectedPictures.Count + " 件    チェックしたフォルダの画像: " + checkedPictures.Count + " 件";
            }
        }

        public PictureExplorerViewModel()
        {
            Reset();
        }

        /// <summary>
        /// 設定ファイルとディスクから、ツリーと画像一覧を作り直します。
        /// </summary>
        public void Reset()
        {
            // The states changed in this run are saved first, because FolderTreeModel reads them
            // back from the settings file.
            if (folderTreeModel != null)
            {
                folderTreeModel.FolderInitializer.SaveFolders();
                folderTreeModel.CheckBoxInitializer.SaveFolders();
            }

            OptionViewModel option = new OptionViewModel();
            extensions = option.Extensions;
            // Only an exact match with ConstantValue.SEARCH_SUB_FOLDER turns sub-folder search on;
            // any other value turns it off.
            searchSubFolder = (option.SubFolder == ConstantValue.SEARCH_SUB_FOLDER);

            try
            {
                folderTreeModel = new FolderTreeModel(this);
                // If building throws, the error is logged and shown, and TreeViewItems keeps its
                // previous list.
                treeViewItems = folderTreeModel.GetDesktopTreeViewItemViewModels();
                RaisePropertyChanged("TreeViewItems");
            }
            catch (ExceptionInformation ei)
            {
                WriteErrorLog(ei);
                ShowErrorDialog(ei);
            }

            SearchCheckedPictures();
            SearchSelectedPictures(selectedFolder);
        }

        /// <summary>
        /// チェックされているフォルダの画像を検索します。
        /// </summary>
        public void SearchCheckedPictures()
        {
            PictureSearcher searcher = new PictureSearcher(extensions, searchSubFolder);
            searcher.ClearPictures();
            foreach (CheckBoxState cbs in folderTreeModel.CheckBoxInitializer.CheckedFolders)
            {
                // Only fully checked entries are searched. Entries whose state is null (mixed) or
                // false stay in the list but add no pictures.
                if (cbs.State == true)
                {
                    searcher.Search(cbs.FullPath);
                }
            }
            checkedPictures = new List<Picture>(searcher.Pictures.Values);
            RaisePropertyChanged("CheckedPictures");
            RaisePropertyChanged("StatusText");
        }

        /// <summary>
        /// 選択されたフォルダの画像を検索します。
        /// </summary>
        /// <param name="folder">選択されたフォルダのフルパス</param>
        public void SearchSelectedPictures(string folder)
        {
            selectedFolder = folder;
            // Cleared first, so an empty path or a failed search leaves an empty list rather than
            // the previous folder's pictures.
            selectedPictures = new List<Picture>();
            if (folder != string.Empty)
            {
                try
                {
                    SortedList<object, Picture> pictures;
                    // A new searcher with sub-folder search off, whatever the option says, so only
                    // the folder itself is listed.
                    new PictureSearcher(extensions, false).Search(folder, extensions, out pictures);
                    selectedPictures = new List<Picture>(pictures.Values);
                }
                catch (Exception e)
                {
                    // This failure is only logged, with no dialog, unlike a failure in Reset.
                    WriteErrorLog(new ExceptionInformation(5, "PictureExplorerViewModel_001", "選択したフォルダの画像の検索で例外発生 => " + folder, e));
                }
            }
            RaisePropertyChanged("SelectedPictures");
            RaisePropertyChanged("StatusText");
        }

        private void WriteErrorLog(ExceptionInformation ei)
        {
            using (ExceptionLogWriter elw = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
            {
                elw.Write();
            }
        }

        private void ShowErrorDialog(ExceptionInformation ei)
        {
            ExceptionDialog ed = new ExceptionDialog(ei);
            ed.ShowDialog();
        }
    }
}
