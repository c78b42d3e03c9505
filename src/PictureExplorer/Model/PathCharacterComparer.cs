/*
 * Orders tree items by displayed name under the current culture's rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using KM_PictureViewer.PictureExplorer.ViewModel;

namespace KM_PictureViewer.PictureExplorer.Model
{
    /// <summary>
    /// ツリーに表示するフォルダ名で比較するクラスです。
    /// </summary>
    class PathCharacterComparer : IComparer<TreeViewItemViewModel>
    {
        public int Compare(TreeViewItemViewModel x, TreeViewItemViewModel y)
        {
            // StringSort treats hyphens and apostrophes as symbols rather than nearly ignoring
            // them, and a null name sorts first.
            return String.Compare(x.PathCharacter, y.PathCharacter, CultureInfo.CurrentCulture, CompareOptions.StringSort);
        }
    }
}
