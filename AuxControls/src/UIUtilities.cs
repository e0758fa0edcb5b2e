/*
 * Shared UI helpers: message and confirmation boxes with captions from LocalResources, discovery
 * of culture folders beside an assembly, and Windows Forms folder and file dialogs. They also copy
 * and delete files. A cancelled dialog yields an empty string, which the copy and save helpers
 * treat as "do nothing". In the helpers that catch exceptions, a failure appears in an error box
 * and never reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using LocalResources;
using Properties = LocalResources.Properties;

namespace AuxControls
{
    public static class UIUtilities
    {
        /// <summary>
        /// Up to 20 files pass without asking. For 21 or more, the user is prompted, and anything
        /// other than No counts as consent.
        /// </summary>
        public static bool LongRemovalOperation(int filesCount)
        {
            return ((filesCount <= 20) || (ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentCulture, Properties.Resources.DeleteLongOperationString)) != MessageBoxResult.No));
        }

        /// <summary>
        /// Can prompt twice. For 50 files, the count confirmation comes first, then on Yes the
        /// long-operation prompt. For 5 files, only the first prompt appears.
        /// </summary>
        public static bool DeleteAllConfirmation(int filesCount)
        {
            var res = false;
            var answer = ShowConfirmationMessageBox(
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.AllFilesDeleteConfirmation, filesCount));
            if (answer == MessageBoxResult.Yes)
            {
                res = LongRemovalOperation(filesCount);
            }

            return res;
        }

        /// <summary>
        /// Only an explicit Yes returns true.
        /// </summary>
        public static bool InitFileSystemConfirmation(int filesCount)
        {
            return ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentCulture, Properties.Resources.FileSystemInitConfirmation, filesCount)) == MessageBoxResult.Yes;
        }

        public static void ShowErrorMessageBox(string message)
        {
            MessageBox.Show(message, Properties.Resources.ErrorString, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowInfoMessageBox(string message)
        {
            MessageBox.Show(message, Properties.Resources.InfoString, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static MessageBoxResult ShowConfirmationMessageBox(string message)
        {
            return MessageBox.Show(message, Properties.Resources.ConfirmationString, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult ShowConfirmationMessageBox(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Collects the names of subfolders beside the assembly that are specific culture names.
        /// For example, "de-DE" is kept, the neutral "de" is skipped, and a non-culture name such
        /// as "x86" fails lookup and is ignored by the catch.
        /// </summary>
        public static List<string> GetLocales(Assembly asm)
        {
            if (asm == null)
            {
                throw new ArgumentNullException("asm");
            }
            var locales = new List<string>();
            var directories = Directory.GetDirectories(Path.GetDirectoryName(asm.Location));
            foreach (var dir in directories)
            {
                try
                {
                    if (dir == null) continue;
                    var ci = CultureInfo.GetCultureInfo(Path.GetFileName(dir));
                    if (!ci.IsNeutralCulture)
                    {
                        locales.Add(Path.GetFileName(dir));
                    }
                }
                catch
                {
                    // Ignored
                }
            }

            return locales;
        }

        /// <summary>
        /// Returns the chosen folder, or an empty string on cancel.
        /// </summary>
        public static string GetSaveFolderPath()
        {
            var dlgSave = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = true
            };
            if (dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return dlgSave.SelectedPath;
            }
            return String.Empty;
        }

        /// <summary>
        /// Only top-level files are copied. Each gets ".spm" appended to its full name, so "a.dat"
        /// becomes "a.dat.spm", and existing targets are overwritten. A failing file is reported,
        /// and the loop carries on.
        /// </summary>
        public static void CopyFolderContentToFolder(string sourceFolder)
        {
            var newPath = GetSaveFolderPath();
            if (String.IsNullOrEmpty(newPath))
            {
                return;
            }

            var fileEntries = Directory.GetFiles(sourceFolder);
            foreach (var file in fileEntries)
            {
                try
                {
                    File.Copy(file, Path.Combine(newPath, Path.GetFileName(file) + ".spm"), true);
                }
                catch (Exception ex)
                {
                    ShowErrorMessageBox(ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the folder browser rooted at My Pictures, returning an empty string on cancel.
        /// </summary>
        public static string GetNewSaveFolderPath(string rootFolder)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.MyPictures
            };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return dlg.SelectedPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Passes no keepPath, so no existing file is exempt from the deletion done in the private
        /// overload.
        /// </summary>
        public static string GetSaveFilePath(string fileName, string title, string initDir, string filter)
        {
            return GetSaveFilePath(fileName, title, initDir, filter, null);
        }

        /// <summary>
        /// Compares normalized full paths case-insensitively. "C:\a\..\b.txt" equals "c:\B.TXT",
        /// while a null or empty side always gives false.
        /// </summary>
        private static bool IsSamePath(string first, string second)
        {
            return !string.IsNullOrEmpty(first) && !string.IsNullOrEmpty(second) &&
                string.Equals(Path.GetFullPath(first), Path.GetFullPath(second), StringComparison.OrdinalIgnoreCase);
        }

        private static string GetSaveFilePath(string fileName, string title, string initDir, string filter, string keepPath)
        {
            var dlgSave = new System.Windows.Forms.SaveFileDialog
            {
                Title = title,
                InitialDirectory = initDir,
                FileName = fileName,
                Filter = filter
            };
            var dlgResult = dlgSave.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            // An existing file at the chosen path, unless it is keepPath, is deleted as soon as the
            // dialog closes with OK, before the caller writes anything.
            if (dlgResult && File.Exists(dlgSave.FileName) && !IsSamePath(keepPath, dlgSave.FileName))
            {
                File.Delete(dlgSave.FileName);
            }
            return dlgResult ? dlgSave.FileName : string.Empty;
        }

        /// <summary>
        /// The source is passed as keepPath, so picking the source file itself neither deletes it
        /// nor copies it. Any other choice is overwritten by the copy.
        /// </summary>
        public static void SaveToFile(string oldPath, string fileName, string filter)
        {
            try
            {
                var newPath = GetSaveFilePath(fileName, Properties.Resources.SpectrumsString,
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal), filter, oldPath);
                if (string.IsNullOrEmpty(newPath) || IsSamePath(oldPath, newPath))
                {
                    return;
                }

                File.Copy(oldPath, newPath, true);
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only after deletion. A No answer or any failure returns false, and a
        /// failure is shown in an error box.
        /// </summary>
        public static bool DeleteFileWithConfirmation(string path)
        {
            try
            {
                var message = string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.SpectrumDeleteConfirmation, Path.GetFileName(path));
                var result = ShowConfirmationMessageBox(message);
                if (result == MessageBoxResult.No)
                {
                    return false;
                }

                File.Delete(path);
                return true;
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Deletes the whole folder recursively once the user does not answer No.
        /// </summary>
        public static bool DeleteFolderWithConfirmation(string path, string receiverId)
        {
            try
            {
                var message = string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.AllSpectrumDeleteConfirmation, receiverId);
                var result = ShowConfirmationMessageBox(message);
                if (result == MessageBoxResult.No)
                {
                    return false;
                }

                Directory.Delete(path, true);
                return true;
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Uses no filter and no preset file name.
        /// </summary>
        public static string OpenFile(string initialPath, string title)
        {
            return OpenFile(initialPath, string.Empty, title, string.Empty);
        }

        /// <summary>
        /// Returns the chosen file, or an empty string on cancel or on an error. The error is shown
        /// in an error box.
        /// </summary>
        public static string OpenFile(string initialPath, string filter, string title, string filename)
        {
            try
            {
                var dlg = new System.Windows.Forms.OpenFileDialog
                {
                    Title = title,
                    InitialDirectory = initialPath,
                    FileName = filename,
                    Filter = filter
                };
                return dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK ? string.Empty : dlg.FileName;
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(ex.Message);
                return string.Empty;
            }
        }
    }
}
