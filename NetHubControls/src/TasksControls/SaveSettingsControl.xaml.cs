/*
 * Lets the user choose an output folder for the task settings set as DataContext, and marks those
 * settings as edited when a folder is picked or the path changes. The browse button is hidden when
 * Controller.IsLocalGui is false. Both the button handler and the path handler go through
 * SetEdited, which does nothing unless DataContext is a TaskSettingsWrapper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary.Core;

namespace NetHubControls.TasksControls {
    public partial class SaveSettingsControl : UserControl {
        public bool BrowseAvailable { get; private set; }
        public SaveSettingsControl() {
            this.InitializeComponent();
            // Hidden keeps the button's layout space, unlike Collapsed, so the rest of the layout
            // stays where it is.
            if (!Controller.IsLocalGui)
                this.browse.Visibility = Visibility.Hidden;
        }

        private void BrowseButtonClick(object sender, RoutedEventArgs e) {
            TaskSettingsWrapper ctx = this.DataContext as TaskSettingsWrapper;
            if (ctx == null)
                return;
            
            Forms.FolderBrowserDialog folderBrowserDialog = new Forms.FolderBrowserDialog { ShowNewFolderButton = true };
            // If the dialog is cancelled or closed, OutputPath and the edited flag stay unchanged.
            if (folderBrowserDialog.ShowDialog() != Forms.DialogResult.OK)
                return;

            ctx.OutputPath = folderBrowserDialog.SelectedPath;
            this.SetEdited(true);
        }

        private SettingsWpfWrapper _setttings;
        public void Init(SettingsWpfWrapper settings) {
            this._setttings = settings;
        }

        private void SetEdited(bool edit) {
            TaskSettingsWrapper ctx = this.DataContext as TaskSettingsWrapper;
            if (ctx == null)
                return;

            ctx.Edit(edit);
        }
        
        private void PathChanged(object sender, EventArgs e) {
            this.SetEdited(true);
        }
    }
}
