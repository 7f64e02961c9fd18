using System;
using System.Drawing;
using System.Windows.Forms;
using ObsaTo;
using ObsaTo.Exception;

namespace VelteNia
{
    /// <summary>
    /// What the whole program shares: the one library wrapper, the status icons and the error box.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Index of each icon in StsIcons.
        /// </summary>
        public enum StsIconsEnum
        {
            OK,
            ERROR,
            COMUNICATION_ON,
            COMUNICATION_OFF
        }

        public static readonly ObsaToDotNetWrapper LibWrapper = new ObsaToDotNetWrapper();

        public static readonly Icon[] StsIcons = {
            new Icon(SystemIcons.Information, 16, 16),
            new Icon(SystemIcons.Error, 16, 16),
            new Icon(SystemIcons.Exclamation, 16, 16),
            new Icon(SystemIcons.Application, 16, 16)
        };

        public static void ShowException(Exception exc)
        {
            string text = exc.Message;
            if (exc is ObsaToDotNetWrapperException)
            {
                text = String.Format("{0}\nError code: {1}", exc.Message, ((ObsaToDotNetWrapperException)exc).ErrorCode);
            }
            MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
