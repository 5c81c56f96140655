/*
 * Lazily builds one static tray icon whose menu holds three items: index 0 is connect or
 * disconnect, 1 shows the window, and 2 logs out. The other methods address items by these
 * indexes, so the order must not change. Items 0 and 2 start hidden until SetVisible(true). Every
 * setter expects GetTray to have run, because _notifyIcon is null until then. Texts are looked up
 * in the WPF application resources at call time, so SetLanguage picks up the newly loaded
 * dictionary.
 */
using MileRex.Models;
using MileRex.Resource;
using MileRex.Utils;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace MileRex.TrayMenu
{
    internal static class Tray
    {
        private static NotifyIcon _notifyIcon;

        /// <summary>
        /// Only the first call builds the icon. Later calls ignore their argument, so the menu
        /// handlers stay bound to the first CommonData.
        /// </summary>
        internal static NotifyIcon GetTray(CommonData commonData)
        {
            if(_notifyIcon == null)
            {
                InitTray(commonData);
            }
            return _notifyIcon;
        }

        static void InitTray(CommonData commonData)
        {
            _notifyIcon = new NotifyIcon();
            // This path is resolved against the process's current working directory.
            _notifyIcon.Icon = new Icon("Resource/logo.ico");
            _notifyIcon.Visible = true;
            _notifyIcon.Text = StringResource.AppName;
            _notifyIcon.MouseClick += Activate;
            

            _notifyIcon.ContextMenuStrip = new ContextMenuStrip();
            _notifyIcon.ContextMenuStrip.RenderMode = ToolStripRenderMode.System;
            // The "as string" cast yields null when the resource is missing or is not a string.
            _notifyIcon.ContextMenuStrip.Items.Add(global::System.Windows.Application.Current.Resources["connectContent"] as string , ImageResourceUtils.GetBitmap("Disconnect"), (s, e) => commonData.ChangeConnectedStatus());
            _notifyIcon.ContextMenuStrip.Items[0].Visible = false;
            _notifyIcon.ContextMenuStrip.Items.Add(global::System.Windows.Application.Current.Resources["showWindowContent"] as string, ImageResourceUtils.GetBitmap("ShowWindow"), (s, e) => ShowWindow());
            _notifyIcon.ContextMenuStrip.Items.Add(global::System.Windows.Application.Current.Resources["logoutContent"] as string, ImageResourceUtils.GetBitmap("MenuLogout"), async (s, e) => await commonData.Logout());
            _notifyIcon.ContextMenuStrip.Items[2].Visible = false;

        }

        /// <summary>
        /// Only a left click restores the window; a right click opens the context menu.
        /// </summary>
        static void Activate(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ShowWindow();
        }

        static void ShowWindow()
        {
            // Restoring to Normal first un-minimizes the window so that Activate can bring it to
            // the front.
            global::System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
            global::System.Windows.Application.Current.MainWindow.Activate();
        }

        /// <summary>
        /// The text names the action (disconnect while connected), while the image names the
        /// current state.
        /// </summary>
        internal static void SetConnectStatus(bool isConnect)
        {
            _notifyIcon.ContextMenuStrip.Items[0].Text = isConnect ? global::System.Windows.Application.Current.Resources["disconnectContent"] as string : global::System.Windows.Application.Current.Resources["connectContent"] as string;
            _notifyIcon.ContextMenuStrip.Items[0].Image = isConnect ? ImageResourceUtils.GetBitmap("Connect") : ImageResourceUtils.GetBitmap("Disconnect");
        }

        internal static void SetTheme(bool isBlackTheme)
        {
            if (isBlackTheme)
            {
                _notifyIcon.ContextMenuStrip.BackColor = Color.Black;
                _notifyIcon.ContextMenuStrip.ForeColor = Color.White;
            }
            else
            {
                _notifyIcon.ContextMenuStrip.BackColor = Color.White;
                _notifyIcon.ContextMenuStrip.ForeColor = Color.Black;
            }
        }

        internal static void SetVisible(bool visible)
        {
            _notifyIcon.ContextMenuStrip.Items[0].Visible = visible;
            _notifyIcon.ContextMenuStrip.Items[2].Visible = visible;
        }

        /// <summary>
        /// This repeats SetConnectStatus's text choice for item 0 but leaves its image unchanged.
        /// </summary>
        internal static void SetLanguage(bool isConnect)
        {
            _notifyIcon.ContextMenuStrip.Items[0].Text = isConnect ? global::System.Windows.Application.Current.Resources["disconnectContent"] as string : global::System.Windows.Application.Current.Resources["connectContent"] as string;
            _notifyIcon.ContextMenuStrip.Items[1].Text = global::System.Windows.Application.Current.Resources["showWindowContent"] as string;
            _notifyIcon.ContextMenuStrip.Items[2].Text = global::System.Windows.Application.Current.Resources["logoutContent"] as string;
        }

        /// <summary>
        /// The reference is not cleared, so a later GetTray returns this disposed icon instead of
        /// building a new one.
        /// </summary>
        internal static void Dispose()
        {
            _notifyIcon.Icon = null;
            _notifyIcon.Dispose();
        }
    }
}
