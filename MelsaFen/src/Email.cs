/*
 * Opens a new Outlook mail message with attachments and recipients chosen in the frmTo dialog,
 * tagged with custom properties that carry the user ID and the PAID looked up from the primary
 * code. The constructor checks the registry for an Outlook version of at least 12 and for the
 * add-in key, then creates the Outlook application and an empty mail item. Any failure sets
 * LOADERROR and shows a message. AddAttachment and Show both return at once when LOADERROR is set,
 * so callers construct first, add attachments, then call Show. The attachment and recipient lists
 * are passed to frmTo by reference, which is how the dialog's choices reach Show.
 */
#pragma warning disable 1591

namespace MelsaFen
{	
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;
	using Microsoft.Office.Interop.Outlook;

    internal class Email
    {
        /// <summary>
        /// Set by any failed check in the constructor; once it is true the mail item may never have
        /// been created, so both public methods return early on it.
        /// </summary>
        private bool LOADERROR = false;
        private int mPAID, mUserID;
        private string mPrimaryCode;
		private Microsoft.Office.Interop.Outlook.Application OutlookApp;
		private MailItem theMailItem;
		private List<Attachment> Attachments = new List<Attachment>();
		private List<String> EmailTo = new List<String>();
		private List<String> EmailCc = new List<String>();
		private List<String> EmailBcc = new List<String>();

		public Email(int userid, string primarycode)
		{
            Microsoft.Win32.RegistryKey appkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer");
            if (appkey == null)
            {
                LOADERROR = true;
            }
            else
            {
                int outlookversion = 0;
                // The CurVer default value must split on '.' into exactly three parts. For
                // "Outlook.Application.12" the third part parses to 12 and passes, while a
                // two-part value or a third part below 12 fails.
                string[] pieces = appkey.GetValue("").ToString().Split(".".ToCharArray());
                LOADERROR = pieces.Count() != 3 || !(int.TryParse(pieces[2], out outlookversion) && 12 <= outlookversion);
            }
            if (LOADERROR) {
                System.Windows.Forms.MessageBox.Show("This feature requires Outlook 2007 or newer.", "Email Error");
                return; 
            }
            appkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office\\Outlook\\Addins\\VPEmailerOutlook2007AddIn");
            if (appkey == null)
            {
                LOADERROR = true;
                System.Windows.Forms.MessageBox.Show("The ViewPoint Outlook 2007 Add-In is not installed. Please run the Plug-In 'Outlook 2007 Email Add-In'.", "Email Error");
                return;
            }

            mUserID = userid;
			mPrimaryCode = primarycode;

            mPAID = App.GetPAID(mPrimaryCode);

			try
			{
				OutlookApp = new Microsoft.Office.Interop.Outlook.Application();
				theMailItem = (MailItem)OutlookApp.CreateItem(OlItemType.olMailItem);
			}
			catch
			{
				LOADERROR = true;
                System.Windows.Forms.MessageBox.Show("Could not create the Outlook.Application object.  Please make sure Outlook is installed.", "Email Error");
			}
		}

		public void AddAttachment(string filename)
		{
			if (LOADERROR)
				return;

			string[] path;
			Attachment attachment = new Attachment();

			// A path containing any forward slash is split only on '/', otherwise only on '\\'. A
			// bare name such as "a.pdf" yields one piece and is dropped without a message.
			if (filename.Contains("/"))
				path = filename.Split(new Char[] { '/' });
			else
				path = filename.Split(new Char[] { '\\' });

			if (path.Count() > 1)
			{
				attachment.filename = filename;
				// The last path segment becomes the display name, so "C:\\docs\\a.pdf" is attached
				// as "a.pdf".
				attachment.title = path[path.Count() - 1];

				if (!(File.Exists(attachment.filename)))
				{
					System.Windows.Forms.MessageBox.Show("Can not find file '" + attachment.filename + "'.", "Email Error");
					return;
				}

				Attachments.Add(attachment);
			}
		}

		public void Show()
		{
			if (LOADERROR)
				return;

			// The lists are passed by reference, so whatever frmTo leaves in them is what the
			// loops below add to the message.
			frmTo frm = new frmTo(mPAID, ref EmailTo, ref EmailCc, ref EmailBcc, ref Attachments);
			frm.ShowDialog();

			// DialogResult is a nullable bool, so a dialog closed without a choice (null) is
			// treated like Cancel, and nothing is added to the message.
			if (frm.DialogResult == true)
			{
				foreach (string address in EmailTo)
				{
					var addressee = theMailItem.Recipients.Add(address);
					// Recipient types 1, 2 and 3 match the To, Cc and Bcc lists that feed each of
					// these loops.
					addressee.Type = 1;
				}
				foreach (string address in EmailCc)
				{
					var addressee = theMailItem.Recipients.Add(address);
					addressee.Type = 2;
				}
				foreach (string address in EmailBcc)
				{
					var addressee = theMailItem.Recipients.Add(address);
					addressee.Type = 3;
				}
				foreach (Attachment attachment in Attachments)
					theMailItem.Attachments.Add(attachment.filename, Type.Missing, Type.Missing, attachment.title);

				theMailItem.Subject = "";
				theMailItem.Body = "";

				//create custom 'BASE' property
				UserProperty propbase = theMailItem.UserProperties.Add("VPBase", OlUserPropertyType.olText, Type.Missing, Type.Missing);
				propbase.Value = "0";

				//create custom 'VPSQLSubgroup' property
				UserProperty propsqlsubgroup = theMailItem.UserProperties.Add("VPSQLSubgroup", OlUserPropertyType.olText, Type.Missing, Type.Missing);
				propsqlsubgroup.Value = "paid=" + mPAID.ToString();

				//create custom 'VPUser' property
				UserProperty propuserid = theMailItem.UserProperties.Add("VPUserID", OlUserPropertyType.olText, Type.Missing, Type.Missing);
				propuserid.Value = mUserID.ToString();

				// Display(false) shows the message non-modally, so Show returns while the user is
				// still editing it in Outlook.
				theMailItem.Display(false);
			}
		}
    }
}
