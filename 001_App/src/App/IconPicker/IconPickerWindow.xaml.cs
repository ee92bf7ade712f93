/*
 * Lets the user pick an image file, preview it, and then save and upload it as the current
 * account's icon. Browsing hands the bitmap to imageControl together with _notifier. When the
 * notifier fires, OnSelectedImageCallBack stores the bitmap and shows the preview. OK needs that
 * stored bitmap: it saves it to the icon path, then uploads it with an encoded activity record.
 */
using App.Text;
using ApiResults;
using Dialogs2;
using FileDialogs;
using Localization2;
using ActivityRecords;
using ResourceStrings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;

namespace App.IconPicker;

/// <summary>
/// Change the icon of the local account.
/// </summary>
public partial class IconPickerWindow : Window
{
    /// <summary>
    /// Set once by the static constructor and shared by every window; BuildIconFilePath joins it
    /// with the file name.
    /// </summary>
    private static string _dir;

    private readonly ImageSelectionNotifier _notifier;

    /// <summary>
    /// Stays null until the notifier has delivered an image; btnOk_Click refuses to continue while
    /// it is null.
    /// </summary>
    private Bitmap _bitmap;

    /// <summary>
    /// Called with true only after a successful upload; this window never calls it with false.
    /// </summary>
    public Action<bool> completedCallback;

    /// <summary>
    /// Get image path
    /// </summary>
    public static string BuildIconFilePath() => Path.Combine(_dir, LoginManager.GetCurrent().GetStateInfo()?.GetId() + StringTable.GetString(9522));

    static IconPickerWindow() => _dir = AppPaths.ImagesDirectory;

    public IconPickerWindow()
    {
        _notifier = new ImageSelectionNotifier();
        this.InitializeComponent();
        _notifier.Subscribe(OnSelectedImageCallBack);
    }

    private void OnSelectedImageCallBack(object sender, ImageReadyEventArgs e)
    {
        _bitmap = e.GetBitmap();
        previewImage.Source = (System.Windows.Media.ImageSource)e.GetSource();
    }

    async void btnOk_Click(object sender, RoutedEventArgs e)
    {
        if (_bitmap is null)
        {
            MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.selectImage));
            return;
        }

        // The name is the state info's id plus a fixed suffix. If GetStateInfo() returns null, ?.
        // makes the id part empty.
        string filePath = BuildIconFilePath();
        _bitmap.Save(filePath);

        // The record carries the current time and account name; it is serialized to JSON, encoded,
        // and sent as the single form field with the file.
        ActivityRecord json = new();
        json.SetTime(DateTime.Now);
        json.SetName(LoginManager.GetCurrent().GetStateInfo().GetName());
        string data = ArgumentEncoder.Encode(JsonHelper.Serialize(json));

        Dictionary<string, string> @params = new()
        {
            { StringTable.GetString(41864), data }
        };
        ApiResult result = await UploadService.UploadFileAsync(filePath, @params);
        if (result.Success())
        {
            string targetImg = filePath;
            LoginManager.GetCurrent().UpdateIcon(targetImg);
            completedCallback?.Invoke(true);
            MessageBoxHelper.ShowInformation(StringExtensions.JoinResolved([UiStrings.updateImage, UiStrings.sucessful]));
            DialogResult = true;
            return;
        }
        // On failure the server message is shown and the window stays open for another try.
        MessageBoxHelper.ShowError(result.GetMsg());
    }


    private void btnCancle_Click(object sender, RoutedEventArgs e) =>
        DialogResult = false;

    private void btnBroworse_Click(object sender, RoutedEventArgs e)
    {
        string path = FileDialogHelper.OpenImageFile();
        if (!string.IsNullOrEmpty(path))
        {
            string fullPath = Path.Combine(path);
            txtIconName.Text = fullPath;
            Bitmap bitmap = new Bitmap(fullPath);
            // Nothing is stored here; _bitmap and the preview change only when the notifier raises
            // its callback.
            imageControl.SetImage(bitmap, _notifier);
        }
    }

}
