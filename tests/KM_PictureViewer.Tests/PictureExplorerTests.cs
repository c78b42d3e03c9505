/*
 * End-to-end tests of the explorer against shell folders, registry values and files that
 * TestSettings prepares. The first test drives the full tree's shell-folder nodes, rebuilds it
 * with Reset and then removes one shell folder from the registry. The second wires a parent and
 * two subfolders by hand to trace how a check spreads and what CheckBoxInitializer records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using KM_Factory.ButtonUIOpenIcon;
using KM_PictureViewer.PictureExplorer.Model;
using KM_PictureViewer.PictureExplorer.ViewModel;
using Xunit;

namespace KM_PictureViewer.Tests
{
    public class PictureExplorerTests
    {
        [Fact]
        public void TreeKeepsItsCheckAndExpandStatesAndListsThePictures()
        {
            using (TestSettings settings = new TestSettings())
            {
                settings.SetShellFolders();
                // c.txt has no picture extension and b.PNG is upper case, so the expected list
                // shows that extensions match regardless of case.
                settings.MakeFolder("My Pictures", "a.jpg", "b.PNG", "c.txt");
                string documents = settings.MakeFolder("Personal", "d.jpg");

                PictureExplorerViewModel explorer = new PictureExplorerViewModel();

                TreeViewItemViewModel desktop = Assert.Single(explorer.TreeViewItems);
                string user = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).Name;
                // The desktop's third child, Computer, holds the shell folders used below.
                Assert.Equal(new[] { "OneDrive", user, "Computer" }, desktop.ChildTreeViewItems.Take(3).Select(i => i.PathCharacter));
                List<TreeViewItemViewModel> shellFolders = desktop.ChildTreeViewItems[2].ChildTreeViewItems;
                Assert.Equal(new[] { "3D Object", "ダウンロード", "デスクトップ", "ドキュメント", "ピクチャ", "ビデオ", "ミュージック" },
                    shellFolders.Take(7).Select(i => i.PathCharacter));
                Assert.Empty(explorer.CheckedPictures);

                // Index 4 is the folder filled as My Pictures and index 3 is the one made as
                // Personal, as the picture asserts below show.
                shellFolders[4].IsChecked = true;
                shellFolders[6].IsExpanded = true;
                shellFolders[3].IsSelected = true;
                Assert.Equal(new[] { "a.jpg", "b.PNG" }, explorer.CheckedPictures.Select(p => p.FileName));
                Assert.Equal(new[] { "d.jpg" }, explorer.SelectedPictures.Select(p => p.FileName));
                Assert.StartsWith(documents, explorer.StatusText);

                // F5: the tree is built again from the settings file and the disk.
                explorer.Reset();

                // Reset builds new node objects, so the nodes are fetched again.
                shellFolders = explorer.TreeViewItems[0].ChildTreeViewItems[2].ChildTreeViewItems;
                Assert.True(shellFolders[4].IsChecked);
                Assert.False(shellFolders[5].IsChecked);
                Assert.True(shellFolders[6].IsExpanded);
                Assert.False(shellFolders[5].IsExpanded);
                // Reset refills both lists: the checked one from the saved check states, and the
                // selected one from the folder selected before.
                Assert.Equal(2, explorer.CheckedPictures.Count);
                Assert.Single(explorer.SelectedPictures);

                // A shell folder that the registry does not name (3D Objects on newer systems)
                // gets no node, and the rest of the tree is still built.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders", true))
                {
                    key.DeleteValue("{31C0DD25-9439-4F12-BF41-7FF4EDA38722}");
                }
                // A separate FolderTreeModel is built without Reset. With the value gone, the list
                // starts at ダウンロード.
                shellFolders = new FolderTreeModel(explorer).GetDesktopTreeViewItemViewModels()[0].ChildTreeViewItems[2].ChildTreeViewItems;
                Assert.Equal(new[] { "ダウンロード", "デスクトップ" }, shellFolders.Take(2).Select(i => i.PathCharacter));
            }
        }

        [Fact]
        public void CheckingAFolderDecidesItsSubfoldersAndParentAndRecordsTheStates()
        {
            using (TestSettings settings = new TestSettings())
            {
                settings.SetShellFolders();
                string parentPath = settings.MakeFolder("parent");
                string a = settings.MakeFolder(Path.Combine("parent", "a"), "a.jpg");
                string b = settings.MakeFolder(Path.Combine("parent", "b"), "b.jpg");
                PictureExplorerViewModel explorer = new PictureExplorerViewModel();
                // The explorer already has its own model, yet the search it runs sees what this
                // second model records, so the test relies on the recorded states being shared
                // between models.
                FolderTreeModel model = new FolderTreeModel(explorer);
                List<TreeViewItemViewModel> children = new List<TreeViewItemViewModel>();
                // The parent shares the children list it is given and starts expanded and
                // unchecked; all three nodes use the same model.
                TreeViewItemViewModel parent = new TreeViewItemViewModel(true, false, (int)FolderType.フォルダー, "parent", parentPath, null, children, model);
                children.Add(new TreeViewItemViewModel(false, false, (int)FolderType.フォルダー, "a", a, parent, new List<TreeViewItemViewModel>(), model));
                children.Add(new TreeViewItemViewModel(false, false, (int)FolderType.フォルダー, "b", b, parent, new List<TreeViewItemViewModel>(), model));

                // Only a is checked, so the parent becomes null and is recorded as null. Only a's
                // picture is found, because mixed folders are not searched.
                children[0].IsChecked = true;
                Assert.Null(parent.IsChecked);
                Assert.True(model.CheckBoxInitializer.Compare(a));
                Assert.Null(model.CheckBoxInitializer.Compare(parentPath));
                Assert.Equal(new[] { "a.jpg" }, explorer.CheckedPictures.Select(p => p.FileName));

                // With both children checked, the parent becomes true, is recorded as true, and
                // the count is 2.
                children[1].IsChecked = true;
                Assert.True(parent.IsChecked);
                Assert.True(model.CheckBoxInitializer.Compare(parentPath));
                Assert.Equal(2, explorer.CheckedPictures.Count);

                // Unchecking the parent pushes false to both children. All three records are
                // false, no folder is searched, and the list is empty.
                parent.IsChecked = false;
                Assert.Equal(new bool?[] { false, false }, children.Select(c => c.IsChecked));
                Assert.Equal(new bool?[] { false, false, false }, model.CheckBoxInitializer.CheckedFolders.Select(f => f.State));
                Assert.Empty(explorer.CheckedPictures);
            }
        }
    }
}
