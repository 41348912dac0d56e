/*
 * Shows thumbnails of the image files for one primary code and lets the user pick several of them
 * as attachments. The folder is the registry-stored imaging path plus the primary code, and the
 * thumbnails appear in a LEADTOOLS browser hosted in the WPF window. Callers use the two-argument
 * constructor and then call LoadImages. As each thumbnail loads, its caption is rewritten from its
 * file name, using the lookup filled in the constructor. OK appends an Attachment for each
 * selected item to the caller's list. Closing the window clears the browser and disposes its host.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Forms.Integration;
using Leadtools.WinForms;
using Leadtools;
using Leadtools.Codecs;
using Microsoft.Win32;


namespace MelsaFen
{
    /// <summary>
    /// Interaction logic for frmImageSelector.xaml
    /// </summary>
    public partial class frmImageSelector : Window
    {

        private string PrimaryCode;
        private string pathVPImaging;
        /// <summary>
        /// Maps the last dash-separated part of a file name, without its extension, to the caption
        /// text shown after the middle part.
        /// </summary>
        Dictionary<string, string> colImageNames = new Dictionary<string, string>();

        /// <summary>
        /// Holds the caller's list itself, so items added on OK stay visible to the caller after
        /// the window closes.
        /// </summary>
        List<Attachment> colAttachments;

        RasterCodecs codecs = new RasterCodecs();
        public frmImageSelector()
        {
            InitializeComponent();
            this.rasterThumbnailBrowser1.LoadThumbnail += new EventHandler<RasterThumbnailBrowserLoadThumbnailEventArgs>(rasterThumbnailBrowser1_LoadThumbnail);
            this.Closed += new EventHandler(frmImageSelector_Closed);
            cmdCancel.Click += new RoutedEventHandler(cmdCancel_Click);
            cmdOK.Click += new RoutedEventHandler(cmdOK_Click);

            // Get the TorvaVex imaging path
            RegistryKey regKey;
            regKey = Registry.CurrentUser.OpenSubKey(@"Software\TorvaVex\Image32");
            if (regKey != null)
            {
                pathVPImaging = (string)regKey.GetValue("OUR");
            }
            else
                pathVPImaging = "";

            // Fills colImageNames before any thumbnail loads, because the LoadThumbnail handler
            // reads it.
            App.FillColImageNamesKeyNumber(ref colImageNames);

            // set icon
            try
            {
                BitmapFrame img = BitmapFrame.Create(Application.GetResourceStream(new Uri("pack://application:,,,/images/MelsaFenIcon.ico")).Stream);
                this.Icon = img;
            }
            catch (Exception)
            {
            }
        }

        void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            foreach (RasterImageListItem item in rasterThumbnailBrowser1.SelectedItems)
            {
                Attachment a = new Attachment();
                a.filename = item.FileName;
                // Replace acts on every match in the path, so "P-2-7.jpe" becomes "P-2-7.jpg".
                // Only the all-lower and all-upper spellings are handled.
                a.filename = a.filename.Replace(".jpe", ".jpg");
                a.filename = a.filename.Replace(".JPE", ".jpg");
                // By this point the LoadThumbnail handler has already rewritten the caption, so
                // the title is that rewritten text.
                a.title = item.Text;
                colAttachments.Add(a);
            }

            this.Close();
        }


        void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public frmImageSelector(string primarycode, ref List<Attachment> attachments)
            : this() // call the other constructor
        {
            colAttachments = attachments;
            PrimaryCode = primarycode;
        }

        void frmImageSelector_Closed(object sender, EventArgs e)
        {
            // Clears the thumbnails before the hosted control is disposed.
            rasterThumbnailBrowser1.Items.Clear();
            windowsFormsHost.Dispose();
        }

        private void rasterThumbnailBrowser1_LoadThumbnail(
   object sender, RasterThumbnailBrowserLoadThumbnailEventArgs e)
        {
            // The item text starts as the file name. For "P-2-7.jpe" the split gives "P", "2" and
            // "7.jpe". A name with fewer than two dashes makes the next line throw.
            string[] nameArray = rasterThumbnailBrowser1.Items[e.Index].Text.Split('-'); // filename

            // Drops the last four characters, the ".jpe" extension, so "7.jpe" becomes the key
            // "7".
            string s = nameArray[2].Substring(0, nameArray[2].Length - 4);

            if (colImageNames.ContainsKey(s))
            {
                rasterThumbnailBrowser1.Items[e.Index].Text = nameArray[1]
                    + " - " + colImageNames[s];
            }
            else
            {  // Image name not in list
                // An unknown key is shown as is, for example "2 - 7".
                rasterThumbnailBrowser1.Items[e.Index].Text = nameArray[1]
                    + " - " + s;                                                                                                  
            }
        }

        public void LoadImages()
        {
            // Stops any earlier load before the list is cleared and refilled.
            if ( rasterThumbnailBrowser1.IsLoadingThumbnails )
            {
                rasterThumbnailBrowser1.CancelLoadingThumbnails();
            }

            // Clear the thumbnail browser list box
            rasterThumbnailBrowser1.Items.Clear();

            // Set the SelectionMode to multiple.
            rasterThumbnailBrowser1.SelectionMode = 
                RasterImageListSelectionMode.Multiple;

            //Assign the RasterCodecs we created to our RasterThumbnailBrowser control.
            rasterThumbnailBrowser1.Codecs = codecs;

            // Set path based on primarycode
            string bp = pathVPImaging + @"\" + PrimaryCode;

            // Start loading all the JPEG files with name format xxx-d-n.jpe
            rasterThumbnailBrowser1.LoadThumbnails(bp, PrimaryCode + "-*-*.jpe", 
                RasterThumbnailBrowserLoadFlags.None);
        }

    }
}
