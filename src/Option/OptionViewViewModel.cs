/*
 * Backs the options dialog: it copies the settings loaded by an OptionViewModel into bindable
 * check-box, combo-box and text properties, and when OK or Apply runs it copies them back and
 * saves through that model. Construction order matters: the field initializer loads the XML,
 * Initialize writes the backing fields directly so that no change is flagged, and only then are
 * the three commands created. After that, every public setter calls ResetButtonState, which marks
 * the dialog as changed and re-registers the OK and Apply CanExecute handlers. The six extension
 * boxes and the ALL box keep each other in step through CheckExtensionsCheckBoxes.
 */
using System;
using System.Text;
using System.Windows;

using KM_Factory.Exception;

using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;

[assembly: System.Windows.Markup.XmlnsDefinition("KM_PictureViewer", "KM_PictureViewer.Option")]
namespace KM_PictureViewer.Option
{
    //----------------------------------------------------------------------
    // OptionViewViewModel.cs
    //
    // 概要
    // オプションダイアログのビューモデル
    //
    // [メソッド]
    // + void Initialize()       : 
    // - void SetExtensions()    : 
    // - void SetHowDisplay()    : 
    // - void SetExtensionCheckBoxes(bool value) : 
    // - void CheckExtensionsCheckBoxes() : 
    // - void SetExtensionCheckBoxesEnable(bool value) : 
    // - void ResetButtonState() : 
    // + void Save()             : 
    //
    // - void WriteErrorLog(KM_Factory.Exception.ExceptionInformation ei)
    // - void ShowErrorDialog(KM_Factory.Exception.ExceptionInformation ei)
    //----------------------------------------------------------------------
    public class OptionViewViewModel : ViewModelAbstract
    {
        /// <summary>
        /// False until the first setter reaches ResetButtonState. It alone decides whether OK and
        /// Apply can execute, and only the Apply handler clears it again.
        /// </summary>
        private bool isUpdate = false;

        //----------------------------------------------------------------------
        // OptionViewModel.ButtonOkCommandProperty
        // icons-delete-iocn.png のクリクで動作するコマンド
        //----------------------------------------------------------------------
        public static readonly DependencyProperty ButtonOkCommandProperty =
            DependencyProperty.Register("ButtonOkCommand", typeof(CommandDelegate), typeof(OptionViewViewModel));
        /// <summary>
        /// Assigned once in the constructor, after Initialize. The OK handler saves but leaves
        /// isUpdate set, so this command's CanExecute still returns true afterwards.
        /// </summary>
        public CommandDelegate ButtonOkCommand
        {
            get { return (CommandDelegate)GetValue(ButtonOkCommandProperty); }
            set { SetValue(ButtonOkCommandProperty, value); }
        }

        // コマンドの実行中のコールバック
        private bool ButtonOkCommandCanExecuteHandler()
        {
            // Returns false on a freshly opened dialog, because isUpdate is only set once a
            // property change has gone through ResetButtonState.
            if (true == this.isUpdate)
            {
                return true;
            }
            return false;
        }

        // コマンド実行時に呼び出されるコールバック
        private void ButtonOkCommandExecuteHandler(object parameter)
        {
            // 設定値を保存する
            this.Save();
        }

        //----------------------------------------------------------------------
        // OptionViewModel.ButtonCancelCommandProperty
        // icons-delete-iocn.png のクリクで動作するコマンド
        //----------------------------------------------------------------------
        public static readonly DependencyProperty ButtonCancelCommandProperty =
            DependencyProperty.Register("ButtonCancelCommand", typeof(CommandDelegate), typeof(OptionViewViewModel));
        /// <summary>
        /// Cancel is always enabled, and its handler saves nothing, so the edits are discarded.
        /// </summary>
        public CommandDelegate ButtonCancelCommand
        {
            get { return (CommandDelegate)GetValue(ButtonCancelCommandProperty); }
            set { SetValue(ButtonCancelCommandProperty, value); }
        }

        // コマンドの実行中のコールバック
        private bool ButtonCancelCommandCanExecuteHandler()
        {
            return true;
        }

        // コマンド実行時に呼び出されるコールバック
        private void ButtonCancelCommandExecuteHandler(object parameter)
        {
            // 設定値は保存しない
        }

        //----------------------------------------------------------------------
        // OptionViewModel.ButtonApplyCommandProperty
        // icons-apply-iocn.png のクリクで動作するコマンド
        //----------------------------------------------------------------------
        public static readonly DependencyProperty ButtonApplyCommandProperty =
            DependencyProperty.Register("ButtonApplyCommand", typeof(CommandDelegate), typeof(OptionViewViewModel));
        public CommandDelegate ButtonApplyCommand
        {
            get { return (CommandDelegate)GetValue(ButtonApplyCommandProperty); }
            set { SetValue(ButtonApplyCommandProperty, value); }
        }

        // コマンドの実行中のコールバック
        private bool ButtonApplyCommandCanExecuteHandler()
        {
            // Same rule as OK: true only while isUpdate is set, and the Apply handler clears that
            // flag after saving.
            if (true == this.isUpdate)
            {
                return true;
            }
            return false;
        }

        // コマンド実行時に呼び出されるコールバック
        private void ButtonApplyCommandExecuteHandler(object parameter)
        {
            // 設定値を保存する
            this.Save();
            // Cleared after saving, so Apply's CanExecute returns false until the next edit calls
            // ResetButtonState again.
            this.isUpdate = false;
            // The handler is removed and added again, so CanExecuteTargets keeps one copy and the
            // button queries it again.
            this.ButtonApplyCommand.CanExecuteTargets -= new Func<bool>(this.ButtonApplyCommandCanExecuteHandler);
            this.ButtonApplyCommand.CanExecuteTargets += new Func<bool>(this.ButtonApplyCommandCanExecuteHandler);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the XML has already been read
        /// into this model when Initialize copies from it. The same instance is written back by
        /// Save.
        /// </summary>
        private OptionViewModel optionViewModel = new OptionViewModel();

        // サブフォルダの検索オプション
        public bool IsCheckedSearch
        {
            get
            {
                return this.isCheckedSearch;
            }
            set
            {
                // Save derives the stored sub-folder value from this field alone: true gives
                // SEARCH_SUB_FOLDER and false gives SEARCH_SUB_FOLDER_NOT.
                this.isCheckedSearch = value;
                this.RaisePropertyChanged("IsCheckedSearch");
                this.ResetButtonState();
            }
        }
        private bool isCheckedSearch;

        // サブフォルダの検索オプション
        public bool IsCheckedNonSearch
        {
            get
            {
                return this.isCheckedNonSearch;
            }
            set
            {
                // Only feeds the view; Save never reads isCheckedNonSearch.
                this.isCheckedNonSearch = value;
                this.RaisePropertyChanged("IsCheckedNonSearch");
                this.ResetButtonState();
            }
        }
        private bool isCheckedNonSearch;

        // 画像ファイルの検索オプションの ALLの状態
        public bool? IsChecked_PictureALL
        {
            get
            {
                return this.isChecked_PictureALL;
            }
            set
            {
                // When ALL is set to false or null, the code only re-enables the six boxes and
                // keeps their checked values. For example, all six remain checked after ALL is
                // cleared, and they stay that way until each one is unchecked by hand.
                this.isChecked_PictureALL = value;
                this.RaisePropertyChanged("IsChecked_PictureALL");

                // ALL のチェック状態に準じて検索する拡張子のオプションのチェックボックスを変更する
                if (true == this.isChecked_PictureALL)
                {
                    // SetExtensionCheckBoxes writes the fields directly and raises notifications
                    // itself, so the individual setters and their call back into
                    // CheckExtensionsCheckBoxes do not run.
                    this.SetExtensionCheckBoxes(true);

                    // 検索する拡張子のオプションのチェックボックスを変更できないようにする
                    this.SetExtensionCheckBoxesEnable(false);

                    // With all six now checked, this recomputes ALL as true and disables the six
                    // boxes again, so ALL ends in the same state it was set to.
                    this.CheckExtensionsCheckBoxes();
                }
                else
                {
                    // 検索する拡張子のオプションのチェックボックスを変更できるようにする
                    this.SetExtensionCheckBoxesEnable(true);
                }
                this.ResetButtonState();
            }
        }
        /// <summary>
        /// Three states, set by CheckExtensionsCheckBoxes: true when all six extensions are
        /// checked, null when some are, and false when none are.
        /// </summary>
        bool? isChecked_PictureALL;

        // 画像ファイルの検索オプションの ALLの Enable の状態
        public bool? IsEnabled_PictureALL
        {
            get
            {
                return this.isEnabled_PictureALL;
            }
            set
            {
                // CheckExtensionsCheckBoxes writes this field directly and sets it to true in all
                // three of its branches.
                this.isEnabled_PictureALL = value;
                this.RaisePropertyChanged("IsEnabled_PictureALL");
                this.ResetButtonState();
            }
        }
        bool? isEnabled_PictureALL;

        // 画像ファイルの検索オプションの jpeg チェックの状態
        public bool IsChecked_Jpg
        {
            get
            {
                return this.isChecked_Jpg;
            }
            set
            {
                // Each extension setter works out ALL again from all six fields. For example,
                // checking the last unchecked one turns ALL true and locks the six boxes, while
                // unchecking one of six turns ALL null.
                this.isChecked_Jpg = value;
                this.RaisePropertyChanged("IsChecked_Jpg");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Jpg;
        // 画像ファイルの検索オプションの jpeg の Enable の状態
        public bool IsEnabled_Jpg
        {
            get
            {
                return this.isEnabled_Jpg;
            }
            set
            {
                // The enable flags are normally changed by SetExtensionCheckBoxesEnable, which
                // writes the fields directly; a change through this setter also flags the dialog
                // as modified.
                this.isEnabled_Jpg = value;
                this.RaisePropertyChanged("IsEnabled_Jpg");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Jpg;

        // 画像ファイルの検索オプションの jpeg チェックの状態
        public bool IsChecked_Jpeg
        {
            get
            {
                return this.isChecked_Jpeg;
            }
            set
            {
                // Same flow as IsChecked_Jpg: the ALL state is recomputed before the change is
                // flagged through ResetButtonState.
                this.isChecked_Jpeg = value;
                this.RaisePropertyChanged("IsChecked_Jpeg");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Jpeg;

        // 画像ファイルの検索オプションの jpeg の Enable の状態
        public bool IsEnabled_Jpeg
        {
            get
            {
                return this.isEnabled_Jpeg;
            }
            set
            {
                this.isEnabled_Jpeg = value;
                this.RaisePropertyChanged("IsEnabled_Jpeg");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Jpeg;

        // 画像ファイルの検索オプションの bmp チェックの状態
        public bool IsChecked_Bmp
        {
            get
            {
                return this.isChecked_Bmp;
            }
            set
            {
                this.isChecked_Bmp = value;
                this.RaisePropertyChanged("IsChecked_Bmp");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Bmp;

        // 画像ファイルの検索オプションの bmp の Enable の状態
        public bool IsEnabled_Bmp
        {
            get
            {
                return this.isEnabled_Bmp;
            }
            set
            {
                this.isEnabled_Bmp = value;
                this.RaisePropertyChanged("IsEnabled_Bmp");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Bmp;

        // 画像ファイルの検索オプションの png チェックの状態
        public bool IsChecked_Png
        {
            get
            {
                return this.isChecked_Png;
            }
            set
            {
                this.isChecked_Png = value;
                this.RaisePropertyChanged("IsChecked_Png");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Png;

        // 画像ファイルの検索オプションの png の Enable の状態
        public bool IsEnabled_Png
        {
            get
            {
                return this.isEnabled_Png;
            }
            set
            {
                this.isEnabled_Png = value;
                this.RaisePropertyChanged("IsEnabled_Png");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Png;

        // 画像ファイルの検索オプションの tiff チェックの状態
        public bool IsChecked_Tiff
        {
            get
            {
                return this.isChecked_Tiff;
            }
            set
            {
                this.isChecked_Tiff = value;
                this.RaisePropertyChanged("IsChecked_Tiff");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Tiff;

        // 画像ファイルの検索オプションの tiff の Enable の状態
        public bool IsEnabled_Tiff
        {
            get
            {
                return this.isEnabled_Tiff;
            }
            set
            {
                this.isEnabled_Tiff = value;
                this.RaisePropertyChanged("IsEnabled_Tiff");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Tiff;

        // 画像ファイルの検索オプションの gif チェックの状態
        public bool IsChecked_Gif
        {
            get
            {
                return this.isChecked_Gif;
            }
            set
            {
                this.isChecked_Gif = value;
                this.RaisePropertyChanged("IsChecked_Gif");

                // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
                this.CheckExtensionsCheckBoxes();
                this.ResetButtonState();
            }
        }
        bool isChecked_Gif;

        // 画像ファイルの検索オプションの gif の Enable の状態
        public bool IsEnabled_Gif
        {
            get
            {
                return this.isEnabled_Gif;
            }
            set
            {
                this.isEnabled_Gif = value;
                this.RaisePropertyChanged("IsEnabled_Gif");
                this.ResetButtonState();
            }
        }
        bool isEnabled_Gif;

        // スライドショー表示の flow チェックの状態
        public bool IsChecked_Flow
        {
            get
            {
                return this.isChecked_Flow;
            }
            set
            {
                // The five slide-show flags are independent: setting one does not affect the
                // others, and Save writes whichever of them are checked.
                this.isChecked_Flow = value;
                this.RaisePropertyChanged("IsChecked_Flow");
                this.ResetButtonState();
            }
        }
        bool isChecked_Flow;

        // スライドショー表示の pan チェックの状態
        public bool IsChecked_Pan
        {
            get
            {
                return this.isChecked_Pan;
            }
            set
            {
                this.isChecked_Pan = value;
                this.RaisePropertyChanged("IsChecked_Pan");
                this.ResetButtonState();
            }
        }
        bool isChecked_Pan;

        // スライドショー表示の zoom チェックの状態
        public bool IsChecked_Zoom
        {
            get
            {
                return this.isChecked_Zoom;
            }
            set
            {
                this.isChecked_Zoom = value;
                this.RaisePropertyChanged("IsChecked_Zoom");
                this.ResetButtonState();
            }
        }
        bool isChecked_Zoom;

        // スライドショー表示の slide チェックの状態
        public bool IsChecked_Slide
        {
            get
            {
                return this.isChecked_Slide;
            }
            set
            {
                this.isChecked_Slide = value;
                this.RaisePropertyChanged("IsChecked_Slide");
                this.ResetButtonState();
            }
        }
        bool isChecked_Slide;

        // スライドショー表示の random チェックの状態
        public bool IsChecked_Random
        {
            get
            {
                return this.isChecked_Random;
            }
            set
            {
                // Random is restored only when the stored list names it. The fallback in
                // SetHowDisplay turns on the other four but never this one.
                this.isChecked_Random = value;
                this.RaisePropertyChanged("IsChecked_Random");
                this.ResetButtonState();
            }
        }
        bool isChecked_Random;

        // スライドショーに表示する画像の最大数のコンボボックスの選択値
        public int MaxCountIndex
        {
            get
            {
                return this.maxCountIndex;
            }
            set
            {
                // Holds the combo-box selection index; it is copied from and back to the model
                // unchanged.
                this.maxCountIndex = value;
                this.RaisePropertyChanged("MaxCountIndex");
                this.ResetButtonState();
            }
        }
        int maxCountIndex;

        // スライドショーに表示する画像の最大数の値
        public int MaxCount
        {
            get
            {
                return this.maxCount;
            }
            set
            {
                this.maxCount = value;
                this.RaisePropertyChanged("MaxCount");
                this.ResetButtonState();
            }
        }
        int maxCount;

        // スライドショーの画像の表示時間のコンボボックスの選択値
        public int TimeIndex
        {
            get
            {
                return this.timeIndex;
            }
            set
            {
                this.timeIndex = value;
                this.RaisePropertyChanged("TimeIndex");
                this.ResetButtonState();
            }
        }
        int timeIndex;

        // スライドショーの画像の傾き（度）のテキストボックスの値
        public int Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                // Copied as it is to the model on Save; no range is enforced in this class.
                this.angle = value;
                this.RaisePropertyChanged("Angle");
                this.ResetButtonState();
            }
        }
        int angle;

        //----------------------------------------------------------------------
        // オプションビューモデルのコンストラクタ
        //----------------------------------------------------------------------
        public OptionViewViewModel()
        {
            // 初期設定を行う
            this.Initialize();

            // ボタン OK のコマンド
            this.ButtonOkCommand = new CommandDelegate();
            // OK and Apply are created after Initialize, so Initialize's direct field writes
            // cannot reach ResetButtonState while these commands are still null.
            this.ButtonOkCommand.CanExecuteTargets += new Func<bool>(this.ButtonOkCommandCanExecuteHandler);
            this.ButtonOkCommand.ExecuteTargets += new Action<object>(this.ButtonOkCommandExecuteHandler);

            // ボタン Cancel のコマンド
            this.ButtonCancelCommand = new CommandDelegate();
            this.ButtonCancelCommand.CanExecuteTargets += new Func<bool>(this.ButtonCancelCommandCanExecuteHandler);
            this.ButtonCancelCommand.ExecuteTargets += new Action<object>(this.ButtonCancelCommandExecuteHandler);

            // ボタン Apply のコマンド
            this.ButtonApplyCommand = new CommandDelegate();
            // Each command gets one CanExecute handler here. ResetButtonState and Apply remove and
            // add it again.
            this.ButtonApplyCommand.CanExecuteTargets += new Func<bool>(this.ButtonApplyCommandCanExecuteHandler);
            this.ButtonApplyCommand.ExecuteTargets += new Action<object>(this.ButtonApplyCommandExecuteHandler);
        }

        //----------------------------------------------------------------------
        // OptionViewViewModel.Initialize()
        // 初期設定を行う
        //----------------------------------------------------------------------
        private void Initialize()
        {
            // サブフォルダの検索オプションの初期化
            if (ConstantValue.SEARCH_SUB_FOLDER == this.optionViewModel.SubFolder)
            {
                // The fields are written directly, not through the setters, so isUpdate stays
                // false and OK and Apply start disabled.
                this.isCheckedSearch = true;
            }
            else
            {
                // Any stored value other than SEARCH_SUB_FOLDER, including an empty string,
                // selects the non-search option, so exactly one of the two starts true.
                this.isCheckedNonSearch = true;
            }

            // 検索する拡張子のオプションの初期化
            this.SetExtensions(this.optionViewModel.Extensions);

            // スライドショー表示のオプションの初期化
            this.SetHowDisplay(this.optionViewModel.HowDisplay);

            // The indexes and the angle are copied unchanged; the combo box and text box bound to
            // them show the loaded values.
            this.maxCountIndex  = this.optionViewModel.MaxCountIndex;
            this.timeIndex      = this.optionViewModel.TimeIndex;
            this.angle          = this.optionViewModel.Angle;
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.SetExtensions()
        // 検索する拡張子のオプションの初期化
        //----------------------------------------------------------------------
        private void SetExtensions(string[] extensions)
        {
            // Sets only the flags of recognized extensions and never clears one, so the result
            // depends on all six flags starting false.
            for (int i = 0; i < extensions.Length; i++)
            {
                string value = extensions[i];
                switch (value)
                {
                    case ConstantValue.EXTENSION_JPG:
                        this.isChecked_Jpg = true;
                        break;
                    case ConstantValue.EXTENSION_JPEG:
                        this.isChecked_Jpeg = true;
                        break;
                    case ConstantValue.EXTENSION_BMP:
                        this.isChecked_Bmp = true;
                        break;
                    case ConstantValue.EXTENSION_PNG:
                        this.isChecked_Png = true;
                        break;
                    case ConstantValue.EXTENSION_GIF:
                        this.isChecked_Gif = true;
                        break;
                    case ConstantValue.EXTENSION_TIFF:
                        this.isChecked_Tiff = true;
                        break;
                    default:
                        // 認識できない拡張子の場合は、エラーを表示して、例外を捨てる
                        ExceptionInformation ei = new ExceptionInformation(
                                5, "OptionDialogViewModel_002", "認識できない拡張子 => " + extensions[i]);
                        // An unknown entry is reported and skipped, and the loop goes on. For
                        // example, a list with one known and one unknown extension checks one box
                        // and shows one dialog.
                        this.WriteErrorLog(ei);
                        this.ShowErrorDialog(ei);
                        break;
                }
            }

            // Works out the ALL state and the enable flags once, after the loop: two of six
            // checked gives ALL null with all boxes enabled, and none checked gives ALL false.
            this.CheckExtensionsCheckBoxes();
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.SetHowDisplay()
        // スライドショー表示のオプションの初期化
        //----------------------------------------------------------------------
        private void SetHowDisplay(string[] howDisplay)
        {
            // Each recognized entry checks its own box and nothing is cleared. When the stored
            // attribute is empty, the model has already supplied its four-entry default.
            for (int i = 0; i < howDisplay.Length; i++)
            {
                switch (howDisplay[i])
                {
                    case ConstantValue.SLIDE_SHOW_FLOW:
                        this.isChecked_Flow = true;
                        break;
                    case ConstantValue.SLIDE_SHOW_PAN:
                        this.isChecked_Pan = true;
                        break;
                    case ConstantValue.SLIDE_SHOW_ZOOM:
                        this.isChecked_Zoom = true;
                        break;
                    case ConstantValue.SLIDE_SHOW_SLIDE:
                        this.isChecked_Slide = true;
                        break;
                    case ConstantValue.SLIDE_SHOW_RANDOM:
                        this.isChecked_Random = true;
                        break;
                    default :
                        // Any unrecognized entry checks flow, pan, zoom and slide together and
                        // leaves random as it is; several unknown entries have the same effect as
                        // one.
                        this.isChecked_Flow = true;
                        this.isChecked_Pan = true;
                        this.isChecked_Zoom = true;
                        this.isChecked_Slide = true;
                        break;
                }
            }
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.SetExtensionCheckBoxes
        // 検索する拡張子のオプションのチェックボックスを変更する
        //----------------------------------------------------------------------
        private void SetExtensionCheckBoxes(bool value)
        {
            // The fields are written directly, so raising each property name here is what makes
            // the check boxes show the new value; the setters' calls to CheckExtensionsCheckBoxes
            // and ResetButtonState do not run.
            this.isChecked_Jpg = true;
            this.RaisePropertyChanged("IsChecked_Jpg");
            this.isChecked_Jpeg = true;
            this.RaisePropertyChanged("IsChecked_Jpeg");
            this.isChecked_Bmp = true;
            this.RaisePropertyChanged("IsChecked_Bmp");
            this.isChecked_Png = true;
            this.RaisePropertyChanged("IsChecked_Png");
            this.isChecked_Gif = true;
            this.RaisePropertyChanged("IsChecked_Gif");
            this.isChecked_Tiff = true;
            this.RaisePropertyChanged("IsChecked_Tiff");
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.CheckExtensionsCheckBoxes()
        // すべてのチェック状態を確認し、それに準じて ALLのチェック状態を変更する
        //----------------------------------------------------------------------
        private void CheckExtensionsCheckBoxes()
        {
            // Writes isChecked_PictureALL directly instead of through its setter, because the
            // setter with a true value would call this method again.
            if (true == this.isChecked_Jpg && true == this.isChecked_Jpeg &&
                true == this.isChecked_Bmp  && true == this.isChecked_Png &&
                true == this.isChecked_Gif  && true == this.isChecked_Tiff)
            {
                // All six are checked: ALL becomes true and the six boxes are locked, so they can
                // only change again after ALL is unchecked.
                this.isChecked_PictureALL = true;
                this.RaisePropertyChanged("IsChecked_PictureALL");
                this.isEnabled_PictureALL = true;
                this.RaisePropertyChanged("IsEnabled_PictureALL");

                // 検索する拡張子のオプションのチェックボックスを変更できないようにする
                this.SetExtensionCheckBoxesEnable(false);
            }
            else if (true == this.isChecked_Jpg  || true == this.isChecked_Jpeg ||
                     true == this.isChecked_Bmp  || true == this.isChecked_Png  ||
                     true == this.isChecked_Gif  || true == this.isChecked_Tiff)
            {
                // Some but not all are checked: null shows ALL as indeterminate, and the boxes
                // stay editable.
                this.isChecked_PictureALL = null;
                this.RaisePropertyChanged("IsChecked_PictureALL");
                this.isEnabled_PictureALL = true;
                this.RaisePropertyChanged("IsEnabled_PictureALL");
                this.SetExtensionCheckBoxesEnable(true);
            }
            else
            {
                // None are checked: ALL becomes false. ALL itself stays enabled in every branch.
                this.isChecked_PictureALL = false;
                this.RaisePropertyChanged("IsChecked_PictureALL");
                this.isEnabled_PictureALL = true;
                this.RaisePropertyChanged("IsEnabled_PictureALL");
                this.SetExtensionCheckBoxesEnable(true);
            }
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.SetExtensionCheckBoxesEnable
        // 検索する拡張子のオプションのチェックボックスの変更可否を設定する
        //----------------------------------------------------------------------
        private void SetExtensionCheckBoxesEnable(bool value)
        {
            // Covers only the six extension boxes; ALL's own enable flag is set separately. The
            // fields are written directly, so this does not flag the dialog as changed.
            this.isEnabled_Jpg = value;
            this.RaisePropertyChanged("IsEnabled_Jpg");
            this.isEnabled_Jpeg = value;
            this.RaisePropertyChanged("IsEnabled_Jpeg");
            this.isEnabled_Bmp = value;
            this.RaisePropertyChanged("IsEnabled_Bmp");
            this.isEnabled_Png = value;
            this.RaisePropertyChanged("IsEnabled_Png");
            this.isEnabled_Gif = value;
            this.RaisePropertyChanged("IsEnabled_Gif");
            this.isEnabled_Tiff = value;
            this.RaisePropertyChanged("IsEnabled_Tiff");
        }

        //----------------------------------------------------------------------
        // OptionDialogViewModel.ResetButtonState()
        // 何か変化を確認したら、それに OK と Apply ボタンを実行可能にする
        //----------------------------------------------------------------------
        private void ResetButtonState()
        {
            // The flag is set before re-registering, so the handlers return true when they are
            // queried. Every public setter calls this, so any edit, even one that restores the
            // loaded value, enables OK and Apply.
            this.isUpdate = true;
            this.ButtonOkCommand.CanExecuteTargets -= new Func<bool>(this.ButtonOkCommandCanExecuteHandler);
            this.ButtonOkCommand.CanExecuteTargets += new Func<bool>(this.ButtonOkCommandCanExecuteHandler);
            this.ButtonApplyCommand.CanExecuteTargets -= new Func<bool>(this.ButtonApplyCommandCanExecuteHandler);
            this.ButtonApplyCommand.CanExecuteTargets += new Func<bool>(this.ButtonApplyCommandCanExecuteHandler);
        }

        //----------------------------------------------------------------------
        // OptionViewViewModel.Save()
        // 終了処理
        //----------------------------------------------------------------------
        public void Save()
        {
            // Copies the dialog state into the model's properties, then the model's Save writes
            // all of them to the XML file.
            this.optionViewModel.SubFolder = (true == this.isCheckedSearch) ? ConstantValue.SEARCH_SUB_FOLDER : ConstantValue.SEARCH_SUB_FOLDER_NOT;

            // Builds a ';'-terminated string and splits it with empty entries removed. For
            // example, checking only the JPG and PNG boxes gives a two-element array, and checking
            // none gives an empty one. The order here differs from SetExtensions, which does not
            // depend on order when reloading.
            StringBuilder sb = new StringBuilder();
            if (true == this.isChecked_Jpg)
            {
                sb.Append(ConstantValue.EXTENSION_JPG + ";");
            }
            if (true == this.isChecked_Jpeg)
            {
                sb.Append(ConstantValue.EXTENSION_JPEG + ";");
            }
            if (true == this.isChecked_Bmp)
            {
                sb.Append(ConstantValue.EXTENSION_BMP + ";");
            }
            if (true == this.isChecked_Png)
            {
                sb.Append(ConstantValue.EXTENSION_PNG + ";");
            }
            if (true == this.isChecked_Tiff)
            {
                sb.Append(ConstantValue.EXTENSION_TIFF + ";");
            }
            if (true == this.isChecked_Gif)
            {
                sb.Append(ConstantValue.EXTENSION_GIF + ";");
            }
            this.optionViewModel.Extensions = sb.ToString().Split( new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // Flow, pan, zoom, slide and random map to "1" to "5". None checked gives an empty
            // array, which is saved empty and reloads as all four.
            StringBuilder sb2 = new StringBuilder();
            if (true == this.isChecked_Flow)
            {
                sb2.Append(ConstantValue.SLIDE_SHOW_FLOW + ";");
            }
            if (true == this.isChecked_Pan)
            {
                sb2.Append(ConstantValue.SLIDE_SHOW_PAN + ";");
            }
            if (true == this.isChecked_Zoom)
            {
                sb2.Append(ConstantValue.SLIDE_SHOW_ZOOM + ";");
            }
            if (true == this.isChecked_Slide)
            {
                sb2.Append(ConstantValue.SLIDE_SHOW_SLIDE + ";");
            }
            if (true == this.isChecked_Random)
            {
                sb2.Append(ConstantValue.SLIDE_SHOW_RANDOM + ";");
            }
            this.optionViewModel.HowDisplay = sb2.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // The combo-box indexes and the angle are passed over as plain integers.
            this.optionViewModel.MaxCountIndex  = this.maxCountIndex;
            this.optionViewModel.TimeIndex      = this.timeIndex;
            this.optionViewModel.Angle          = this.angle;

            // ExceptionInformation errors raised while writing are reported and swallowed inside
            // the model, so in that case this method returns normally and the Apply handler still
            // clears isUpdate.
            this.optionViewModel.Save();
        }

        //----------------------------------------------------------------------
        // OptionViewViewModel.WriteErrorLog(ExceptionInformation error)
        // エラーをログファイルに書き込む
        //----------------------------------------------------------------------
        private void WriteErrorLog(ExceptionInformation ei)
        {
            // Same logging as the model: one writer is created per error and disposed after the
            // entry has been written.
            using (ExceptionLogWriter errorLogger = new ExceptionLogWriter(
                    ei, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
            {
                errorLogger.Write();
            }
        }

        //----------------------------------------------------------------------
        // OptionViewViewModel.ShowErrorDialog(ExceptionInformation error)
        // エラーダイアログを表示する
        //----------------------------------------------------------------------
        private void ShowErrorDialog(ExceptionInformation ei)
        {
            // Opens one dialog per reported error. For example, three unknown extensions in
            // SetExtensions open three dialogs during construction.
            ExceptionDialog messageDialog = new ExceptionDialog(ei);
            messageDialog.Show();
        }
    }
}
