// Stand-in for the maker's SharedResources library (not available).
// Holds OpenFolderDialog: folder picker. Uses the Windows common item dialog
// (IFileOpenDialog with FOS_PICKFOLDERS, multi-select capable) and falls back to the old
// WinForms FolderBrowserDialog when ForceOldDialog is set or the new dialog is unavailable.

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SharedResources.Win32.FileDialogs
{
    public class OpenFolderDialog
    {
        private readonly Guid? _clientGuid;
        private readonly List<string> _selectedFolders = new List<string>();

        public OpenFolderDialog()
        {
        }

        /// <param name="clientGuid">Identifies this dialog's use, so Windows remembers its last folder separately.</param>
        public OpenFolderDialog(Guid clientGuid)
        {
            _clientGuid = clientGuid;
        }

        /// <summary>Use the old tree-view FolderBrowserDialog (single selection).</summary>
        public bool ForceOldDialog { get; set; }

        /// <summary>Allow choosing several folders (new dialog only).</summary>
        public bool MultiSelect { get; set; }

        /// <summary>Folder the dialog opens on.</summary>
        public string InitialFolder { get; set; }

        /// <summary>Restore the process's current directory after the dialog closes.</summary>
        public bool RestoreDirectory { get; set; }

        /// <summary>The chosen folder (the first one when several were chosen).</summary>
        public string SelectedFolder
        {
            get { return _selectedFolders.Count > 0 ? _selectedFolders[0] : null; }
        }

        /// <summary>All chosen folders.</summary>
        public IList<string> SelectedFolders
        {
            get { return _selectedFolders.AsReadOnly(); }
        }

        /// <summary>Shows the dialog owned by <paramref name="owner"/>; true when folders were chosen.</summary>
        public bool ShowDialog(Window owner)
        {
            _selectedFolders.Clear();
            var ownerHandle = owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero;
            var currentDirectory = Environment.CurrentDirectory;

            try
            {
                if (!ForceOldDialog)
                {
                    try
                    {
                        return ShowItemDialog(ownerHandle);
                    }
                    catch (COMException)
                    {
                        // The common item dialog is not available: use the old one.
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                return ShowOldDialog(ownerHandle);
            }
            finally
            {
                if (RestoreDirectory)
                {
                    Environment.CurrentDirectory = currentDirectory;
                }
            }
        }

        private bool ShowOldDialog(IntPtr ownerHandle)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(InitialFolder) && Directory.Exists(InitialFolder))
                {
                    dialog.SelectedPath = InitialFolder;
                }

                var result = ownerHandle != IntPtr.Zero
                    ? dialog.ShowDialog(new Win32Owner(ownerHandle))
                    : dialog.ShowDialog();

                if (result != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    return false;
                }

                _selectedFolders.Add(dialog.SelectedPath);
                return true;
            }
        }

        private bool ShowItemDialog(IntPtr ownerHandle)
        {
            var dialog = (IFileOpenDialog)new FileOpenDialogCoClass();
            try
            {
                if (_clientGuid.HasValue)
                {
                    var guid = _clientGuid.Value;
                    dialog.SetClientGuid(ref guid);
                }

                dialog.GetOptions(out var options);
                options |= FOS_PICKFOLDERS | FOS_FORCEFILESYSTEM | FOS_PATHMUSTEXIST;
                if (MultiSelect) options |= FOS_ALLOWMULTISELECT;
                if (RestoreDirectory) options |= FOS_NOCHANGEDIR;
                dialog.SetOptions(options);

                if (!string.IsNullOrEmpty(InitialFolder) && Directory.Exists(InitialFolder))
                {
                    var itemGuid = typeof(IShellItem).GUID;
                    if (SHCreateItemFromParsingName(InitialFolder, IntPtr.Zero, ref itemGuid, out var folderItem) == 0)
                    {
                        dialog.SetFolder(folderItem);
                        Marshal.ReleaseComObject(folderItem);
                    }
                }

                var hr = dialog.Show(ownerHandle);
                if (hr == ERROR_CANCELLED)
                {
                    return false;
                }

                Marshal.ThrowExceptionForHR(hr);

                dialog.GetResults(out var results);
                try
                {
                    results.GetCount(out var count);
                    for (uint i = 0; i < count; i++)
                    {
                        results.GetItemAt(i, out var item);
                        try
                        {
                            item.GetDisplayName(SIGDN_FILESYSPATH, out var pathPointer);
                            try
                            {
                                var path = Marshal.PtrToStringUni(pathPointer);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    _selectedFolders.Add(path);
                                }
                            }
                            finally
                            {
                                Marshal.FreeCoTaskMem(pathPointer);
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(item);
                        }
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(results);
                }

                return _selectedFolders.Count > 0;
            }
            finally
            {
                Marshal.ReleaseComObject(dialog);
            }
        }

        private sealed class Win32Owner : System.Windows.Forms.IWin32Window
        {
            public Win32Owner(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }

        #region Common item dialog interop

        private const uint FOS_NOCHANGEDIR = 0x00000008;
        private const uint FOS_PICKFOLDERS = 0x00000020;
        private const uint FOS_FORCEFILESYSTEM = 0x00000040;
        private const uint FOS_ALLOWMULTISELECT = 0x00000200;
        private const uint FOS_PATHMUSTEXIST = 0x00000800;
        private const uint SIGDN_FILESYSPATH = 0x80058000;
        private const int ERROR_CANCELLED = unchecked((int)0x800704C7);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(
            [MarshalAs(UnmanagedType.LPWStr)] string path, IntPtr bindContext, ref Guid riid, out IShellItem item);

        [ComImport, Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
        private class FileOpenDialogCoClass
        {
        }

        // Methods are listed in vtable order, base interfaces (IModalWindow, IFileDialog) first.
        [ComImport, Guid("d57c7288-d4ad-4768-be02-9d969532d960"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IFileOpenDialog
        {
            [PreserveSig] int Show(IntPtr parent);
            void SetFileTypes(uint count, IntPtr filterSpec);
            void SetFileTypeIndex(uint index);
            void GetFileTypeIndex(out uint index);
            void Advise(IntPtr events, out uint cookie);
            void Unadvise(uint cookie);
            void SetOptions(uint options);
            void GetOptions(out uint options);
            void SetDefaultFolder(IShellItem item);
            void SetFolder(IShellItem item);
            void GetFolder(out IShellItem item);
            void GetCurrentSelection(out IShellItem item);
            void SetFileName([MarshalAs(UnmanagedType.LPWStr)] string name);
            void GetFileName(out IntPtr name);
            void SetTitle([MarshalAs(UnmanagedType.LPWStr)] string title);
            void SetOkButtonLabel([MarshalAs(UnmanagedType.LPWStr)] string text);
            void SetFileNameLabel([MarshalAs(UnmanagedType.LPWStr)] string label);
            void GetResult(out IShellItem item);
            void AddPlace(IShellItem item, int place);
            void SetDefaultExtension([MarshalAs(UnmanagedType.LPWStr)] string extension);
            void Close(int hr);
            void SetClientGuid(ref Guid guid);
            void ClearClientData();
            void SetFilter(IntPtr filter);
            void GetResults(out IShellItemArray items);
            void GetSelectedItems(out IShellItemArray items);
        }

        [ComImport, Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItem
        {
            void BindToHandler(IntPtr bindContext, ref Guid handler, ref Guid riid, out IntPtr result);
            void GetParent(out IShellItem parent);
            void GetDisplayName(uint sigdnName, out IntPtr name);
            void GetAttributes(uint mask, out uint attributes);
            void Compare(IShellItem other, uint hint, out int order);
        }

        [ComImport, Guid("b63ea76d-1f85-456f-a19c-48159efa858b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemArray
        {
            void BindToHandler(IntPtr bindContext, ref Guid handler, ref Guid riid, out IntPtr result);
            void GetPropertyStore(int flags, ref Guid riid, out IntPtr store);
            void GetPropertyDescriptionList(IntPtr keyType, ref Guid riid, out IntPtr list);
            void GetAttributes(int attributeFlags, uint mask, out uint attributes);
            void GetCount(out uint count);
            void GetItemAt(uint index, out IShellItem item);
            void EnumItems(out IntPtr enumerator);
        }

        #endregion
    }
}
