/*
 * Creates the control's view model and sets it as the data context, then sorts two list views when
 * their column headers are clicked. Both header handlers pass their own list view and the clicked
 * header's Tag, which is used as the property name to sort on, to one shared routine. That routine
 * keeps at most one sort description per list.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using KM_PictureViewer.PictureExplorer.ViewModel;
using System.ComponentModel;

namespace KM_PictureViewer.PictureExplorer.View
{
    /// <summary>
    /// PictureExplorer.xaml の相互作用ロジック
    /// </summary>
    public partial class PictureExplorer : UserControl
    {
        private PictureExplorerViewModel viewmodel;

        public PictureExplorer()
        {
            InitializeComponent();
            viewmodel = new PictureExplorerViewModel();
            this.DataContext = viewmodel;
        }
        private void CheckedGridViewColumnHeader_Click(object sender,RoutedEventArgs e)
        {
            GridViewColumnHeader header = sender as GridViewColumnHeader;
            SortListView(listView_Checked,header.Tag as string);
        }
        private void SelectedGridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = sender as GridViewColumnHeader;
            SortListView(listView_Selected, header.Tag as string);
        }
        /// <summary>
        /// The new direction is the opposite of the last sort's direction, whatever column that
        /// sort was on. After Name descending, clicking Date gives Date ascending, and clicking
        /// Date again gives Date descending.
        /// </summary>
        private void SortListView(ListView listView ,string tag)
        {
            // 項目が2件未満の場合はソートの必要がないため、ここで抜ける
            if (listView.Items.Count < 2) return;

            // ソート定義
            //昇順?降順?
            ListSortDirection dir;
            SortDescription sortDescription;
            // 現在のソート
            if (listView.Items.SortDescriptions.Count == 0)
            {
                // The first sort on a list is always descending. No sort descriptions exist yet,
                // so nothing needs clearing and the method returns early.
                dir = ListSortDirection.Descending;
                sortDescription = new SortDescription(tag, dir);
                listView.Items.SortDescriptions.Add(sortDescription);
                return;
            }
            // 今回のソート
            if (listView.Items.SortDescriptions.Last().Direction == ListSortDirection.Ascending)
            {
                dir = ListSortDirection.Descending;
            }
            else
            {
                dir = ListSortDirection.Ascending;
            }

            // 現在のソートをクリアし、今回アクセスした列でソート定義する
            listView.Items.SortDescriptions.Clear();
            sortDescription = new SortDescription(tag, dir);
            listView.Items.SortDescriptions.Add(sortDescription);

        }
    }
}
