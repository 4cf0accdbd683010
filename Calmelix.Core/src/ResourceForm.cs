/*
 * Base form that gives static access to resources found through a ResourceManager bound to the
 * ResourceForm type. Language-aware lookups build the key from a prefix, the employee's LANG
 * setting and a name, and use ENG when the setting is missing. The string getters turn a missing
 * resource into an empty string. Private helpers read text files and add their contents to a
 * ResXResourceWriter, keyed by file name. The form part sets up designer support and disposes its
 * components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// Base Resource Form class from which to derive resource-enabled forms.
	/// </summary>
	public class ResourceForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared by every form and every call.
		/// </summary>
		private static ResourceManager myResources = new ResourceManager(typeof(Calmelix.Core.ResourceForm));

        public static object GetObject(string resourceName) {
            object o = myResources.GetObject(resourceName);
            return o;
        }

        /// <summary>
        /// For example, prefix "BTN", LANG "DE" and name "OK" give the key "BTN_DE_OK". A null or
        /// DBNull setting gives "BTN_ENG_OK".
        /// </summary>
        public static object GetObject(string resourcePrefix, string resourceName) {
            object o = DataPool.Instance.GetEmployeeSetting("LANG");
            if (o == null || o.Equals(DBNull.Value)) {
                resourcePrefix += "_ENG_";
            } else {
                resourcePrefix = resourcePrefix + "_" + o.ToString() + "_";
            }

            object obj = myResources.GetObject(resourcePrefix + resourceName);
            return obj;
        }

		/// <summary>
		/// Returns an empty string rather than null for a missing resource, so callers can assign
		/// the result directly.
		/// </summary>
		public static string GetString(string resourceName)
		{
            object o = GetObject(resourceName);

            if (o == null)
                return string.Empty;

			return o.ToString();
		}

        public static string GetString(string resourcePrefix, string resourceName) {
            object o = GetObject(resourcePrefix, resourceName);

            if (o == null)
                return string.Empty;

            return o.ToString();
        }
        public static void UpdateStrings() {
        }

        /// <summary>
        /// The key is the file path with the folder and its separator removed: path "C:\res" and
        /// file "C:\res\b.txt" give the key "b.txt".
        /// </summary>
        private static void UpdateString(string pathFileName, string path, ResXResourceWriter rw, Encoding encoding) {

            FileStream fs = File.Open(pathFileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, encoding);

            string text = sr.ReadToEnd();
            fs.Close();
            rw.AddResource(pathFileName.Substring(path.Length + 1), text);
        }

        private static void UpdateStrings(string path, string extension, ResXResourceWriter rw, bool recursive) {

            // Only files directly in path are handled here; subfolders are handled below.
            string[] pathFileNames = Directory.GetFiles(path, "*." + extension);
            for (int i = 0; i < pathFileNames.Length; i++) {

                // Each file is decoded with the platform default encoding.
                UpdateString(pathFileNames[i], path, rw, Encoding.Default);
           }

            if (recursive) {
                string[] paths = Directory.GetDirectories(path);
                for (int i = 0; i < paths.Length; i++) {
                    // Each subfolder passes itself as path, so keys are relative to the file's own
                    // folder, not to the starting folder.
                    UpdateStrings(paths[i], extension, rw, recursive);
                }
            }
        }

		public ResourceForm()
			: base()
		{
            //
			// Required for Windows Form Designer support
            //
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "ResourceForm";
		}

		#endregion

	}
}
