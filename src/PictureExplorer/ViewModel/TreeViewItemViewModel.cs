/*
 * One folder node of the tree, holding the states that the view binds. Expanding records the path
 * in the shared FolderTreeModel's FolderInitializer and builds children through GetChildren. Check
 * changes run through SetIsChecked and VerifyCheckState, and every changed state is recorded in
 * CheckBoxInitializer. Selecting asks the explorer view model to list the folder's pictures. The
 * constructor stores the given states without recording them or raising notifications.
 */
using System.Collections.Generic;

using KM_Factory.Exception;

using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;
using KM_PictureViewer.PictureExplorer.Model;

namespace KM_PictureViewer.PictureExplorer.ViewModel
{
    /// <summary>
    /// フォルダーツリーの1フォルダのビューモデルクラスです。
    /// </summary>
    public class TreeViewItemViewModel : ViewModelAbstract
    {
        private FolderTreeModel folderTreeModel;

        /// <summary>
        /// An int; the tests pass FolderType enum values cast to int.
        /// </summary>
        private int folderType;
        /// <summary>
        /// フォルダタイプを取得します。
        /// </summary>
        public int FolderType
        {
            get { return folderType; }
        }

        private string pathCharacter;
        /// <summary>
        /// ツリーに表示するフォルダ名を取得します。
        /// </summary>
        public string PathCharacter
        {
            get { return pathCharacter; }
        }

        private string fullPath;
        /// <summary>
        /// フォルダのフルパスを取得します。
        /// </summary>
        public string FullPath
        {
            get { return fullPath; }
        }

        private TreeViewItemViewModel parent;
        /// <summary>
        /// 親フォルダのビューモデルを取得します。
        /// </summary>
        public TreeViewItemViewModel Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Checking walks this list, so it must not be null on a node that is checked or whose
        /// child is checked.
        /// </summary>
        private List<TreeViewItemViewModel> childTreeViewItems;
        /// <summary>
        /// サブフォルダのビューモデルを取得設定します。
        /// </summary>
        public List<TreeViewItemViewModel> ChildTreeViewItems
        {
            get { return childTreeViewItems; }
            set
            {
                childTreeViewItems = value;
                RaisePropertyChanged("ChildTreeViewItems");
            }
        }

        private bool isExpanded;
        /// <summary>
        /// Expanding records the folder and builds the next level, so every shown subfolder that
        /// has folders gets its own expander. Collapsing removes the record.
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                // Setting the same value returns at once, so the folder is not recorded or rebuilt
                // twice.
                if (value == isExpanded)
                    return;

                isExpanded = value;
                // Raised before the model work. If that work throws ExceptionInformation, the
                // error is only logged and the node keeps its new state with its old children.
                RaisePropertyChanged("IsExpanded");
                try
                {
                    if (isExpanded)
                    {
                        folderTreeModel.FolderInitializer.AddFolder(fullPath);
                        // Each expand replaces the children with fresh nodes from GetChildren;
                        // collapsing keeps them.
                        ChildTreeViewItems = folderTreeModel.GetChildren(this);
                    }
                    else
                    {
                        folderTreeModel.FolderInitializer.RemoveFolder(fullPath);
                    }
                }
                catch (ExceptionInformation ei)
                {
                    using (ExceptionLogWriter elw = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
                    {
                        elw.Write();
                    }
                }
            }
        }

        private bool? isChecked;
        /// <summary>
        /// A check or uncheck reaches the built subfolders and decides the parents, and the
        /// explorer then searches the checked folders again.
        /// </summary>
        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked)
                    return;

                SetIsChecked(value, true, true);
                // Runs once per change made by the view, after the whole cascade, not once per
                // node touched.
                folderTreeModel.PictureExplorerViewModel.SearchCheckedPictures();
            }
        }

        private bool isSelected;
        /// <summary>
        /// 選択されたフォルダの画像を一覧に表示します。
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // There is no equality check here: setting true again repeats the search, and
                // setting false only notifies.
                isSelected = value;
                RaisePropertyChanged("IsSelected");
                if (isSelected)
                {
                    folderTreeModel.PictureExplorerViewModel.SearchSelectedPictures(fullPath);
                }
            }
        }

        public TreeViewItemViewModel(bool isExpanded, bool? isChecked, int folderType, string pathCharacter, string fullPath,
            TreeViewItemViewModel parent, List<TreeViewItemViewModel> childTreeViewItems, FolderTreeModel folderTreeModel)
        {
            this.isExpanded = isExpanded;
            this.isChecked = isChecked;
            this.folderType = folderType;
            this.pathCharacter = pathCharacter;
            this.fullPath = fullPath;
            this.parent = parent;
            this.childTreeViewItems = childTreeViewItems;
            this.folderTreeModel = folderTreeModel;
        }

        /// <summary>
        /// チェック状態を変更し、チェックボックス初期化クラスへ登録します。
        /// </summary>
        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // This check ends the recursion: an ancestor whose recomputed state is unchanged stops
            // the walk upward.
            if (value == isChecked)
                return;

            isChecked = value;
            // Every changed node is recorded, including null for a mixed state and nodes changed
            // by the cascade.
            folderTreeModel.CheckBoxInitializer.AddFolder(fullPath, value);
            RaisePropertyChanged("IsChecked");

            // Null is not pushed down, so a mixed parent never overwrites its children. Children
            // get updateParent false, so this node's parent is recomputed once after the loop.
            if (updateChildren && isChecked.HasValue)
            {
                foreach (TreeViewItemViewModel child in childTreeViewItems)
                {
                    child.SetIsChecked(isChecked, true, false);
                }
            }

            // Each ancestor recomputes itself and, through its own SetIsChecked, its parent in
            // turn.
            if (updateParent && parent != null)
            {
                parent.VerifyCheckState();
            }
        }

        /// <summary>
        /// All children alike give their state to the parent; otherwise it is null.
        /// </summary>
        private void VerifyCheckState()
        {
            // Children true, true give true, and true, false give null. Any null child gives null,
            // because it either differs from the others or keeps state null. No children also give
            // null.
            bool? state = null;
            for (int i = 0; i < childTreeViewItems.Count; i++)
            {
                bool? current = childTreeViewItems[i].IsChecked;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            // updateChildren is false, so the derived state is not pushed back onto the children.
            SetIsChecked(state, false, true);
        }
    }
}
