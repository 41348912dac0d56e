// Stand-in for LEADTOOLS' RasterThumbnailBrowser (Leadtools.WinForms), written from its caller in
// MelsaFen (frmImageSelector): a Windows Forms list view that shows a thumbnail for each
// file of a folder that matches a pattern, read through its RasterCodecs, and raises
// LoadThumbnail as each one is added.
using System;
using System.IO;
using System.Windows.Forms;
using Leadtools.Codecs;

namespace Leadtools.WinForms
{
    public enum RasterImageListSelectionMode
    {
        Single,
        Multiple
    }

    public enum RasterThumbnailBrowserLoadFlags
    {
        None
    }

    public class RasterImageListItem : ListViewItem
    {
        public string FileName { get; set; }
    }

    public class RasterThumbnailBrowserLoadThumbnailEventArgs : EventArgs
    {
        public RasterThumbnailBrowserLoadThumbnailEventArgs(int index)
        {
            Index = index;
        }

        /// <summary>The index of the item whose thumbnail was loaded.</summary>
        public int Index { get; private set; }
    }

    public class RasterThumbnailBrowser : ListView
    {
        private bool _isCancelled;

        public RasterThumbnailBrowser()
        {
            View = View.LargeIcon;
            LargeImageList = new ImageList { ImageSize = new System.Drawing.Size(128, 128), ColorDepth = ColorDepth.Depth32Bit };
        }

        public RasterCodecs Codecs { get; set; }

        public RasterImageListSelectionMode SelectionMode
        {
            get { return MultiSelect ? RasterImageListSelectionMode.Multiple : RasterImageListSelectionMode.Single; }
            set { MultiSelect = value == RasterImageListSelectionMode.Multiple; }
        }

        public bool IsLoadingThumbnails { get; private set; }

        public event EventHandler<RasterThumbnailBrowserLoadThumbnailEventArgs> LoadThumbnail;

        /// <summary>Stops a load in progress after the thumbnail being read.</summary>
        public void CancelLoadingThumbnails()
        {
            _isCancelled = true;
        }

        /// <summary>Adds an item, named by its file, for each file of the folder that matches the filter, in name order.</summary>
        public void LoadThumbnails(string folderPath, string filter, RasterThumbnailBrowserLoadFlags flags)
        {
            if (Items.Count == 0)
            {
                LargeImageList.Images.Clear();
            }
            if (!Directory.Exists(folderPath))
            {
                return;
            }
            var codecs = Codecs ?? new RasterCodecs();
            var files = Directory.GetFiles(folderPath, filter);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);

            IsLoadingThumbnails = true;
            _isCancelled = false;
            try
            {
                foreach (var file in files)
                {
                    if (_isCancelled)
                    {
                        break;
                    }
                    var options = CodecsThumbnailOptions.Default;
                    options.Width = LargeImageList.ImageSize.Width;
                    options.Height = LargeImageList.ImageSize.Height;
                    using (var thumbnail = codecs.ReadThumbnail(file, options, 1))
                    {
                        LargeImageList.Images.Add(thumbnail.ToBitmap());
                    }
                    var item = new RasterImageListItem { FileName = file, Text = Path.GetFileName(file), ImageIndex = LargeImageList.Images.Count - 1 };
                    Items.Add(item);

                    var handler = LoadThumbnail;
                    if (handler != null)
                    {
                        handler(this, new RasterThumbnailBrowserLoadThumbnailEventArgs(item.Index));
                    }
                }
            }
            finally
            {
                IsLoadingThumbnails = false;
            }
        }
    }
}
