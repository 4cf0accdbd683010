/*
 * Saves document rows to the database through DataLayer by overriding the insert, update and
 * delete hooks of CalmelixFormsIO. On insert, DOCUMENT_NAME holds a local path: the file is read
 * whole and sent with the row's metadata, then the row keeps only the bare file name and its
 * extension in FILE_TYPE. An update re-reads the file only when DOCUMENT_NAME has changed. The
 * public attachedBILL row, when set, supplies BILL_ID on insert and update. Each failure is
 * rethrown as a new exception carrying the message text and the document name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;

using Calmelix.Core;

using Calmelix.Core.Forms;


namespace Calmelix.Core
{
    public class DocumentIO : CalmelixFormsIO
    {
        /// <summary>
        /// When non-null, its BILL_ID overwrites the row's BILL_ID before each insert or update;
        /// deletes ignore it.
        /// </summary>
        public DataRow attachedBILL;

        /// <summary>
        /// Reads the whole file into an array sized from the stream length.
        /// </summary>
        private byte[] LoadDocument(string fullPath, DataRow docRow)
        {
            // FileShare.ReadWrite lets the file open even while another process has it open for
            // writing.
            using (FileStream f = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] fileContent = new byte[f.Length];

                f.Read(fileContent, 0, (int)f.Length);

                return fileContent;
            }
        }

        protected override void InsertDataRow(string tableName, DataRow docRow)
        {
            try
            {
                if (attachedBILL != null)
                {
                    docRow["BILL_ID"] = attachedBILL["BILL_ID"];
                }
                MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + Log.Instance.GetClientMessage("Inserting: ") + docRow["DOCUMENT_NAME"].ToString();

                string fullPath = docRow["DOCUMENT_NAME"].ToString();
                // The file name is taken after the last separator of the platform's paths; with no
                // dot the whole path becomes the type.
                string fileName = System.IO.Path.GetFileName(fullPath);
                string type = fullPath.Substring(fullPath.LastIndexOf(".") + 1);
                // The file is read before InsertDocument, so a missing path fails before the
                // database call.
                byte[] fileContent = LoadDocument(fullPath, docRow);

                // The id returned by the insert is written back into the row.
                docRow["DOCUMENT_ID"] = DataLayer.Instance.InsertDocument(
                        fileName, type, docRow["PROJECT_ID"], docRow["VERSION"],
                        docRow["DOCUMENT_STATUS_ID"], docRow["REMARK"], fileContent, docRow["BILL_ID"], docRow["PARTNER_ID"],
                        docRow["DOC_ATTR_1"], docRow["DOC_ATTR_2"], docRow["DOC_ATTR_3"], docRow["DOC_ATTR_4"], docRow["DOC_ATTR_5"]);
                // For "C:\docs\plan.v2.pdf" the row becomes "plan.v2.pdf" with type "pdf"; neither
                // write is reached if the insert throws.
                docRow["DOCUMENT_NAME"] = fileName;
                docRow["FILE_TYPE"] = type;
            }
            catch (System.Exception ex)
            {
                // The original exception is kept only as formatted text, not as an inner
                // exception.
                throw new System.Exception(Log.Instance.GetClientMessage("Core-10000009") + " '" + docRow["DOCUMENT_NAME"].ToString() + "': " + ErrorForm.FormatMessage(ex) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow docRow)
        {
            byte[] fileContent = null;
            try
            {
                if (attachedBILL != null)
                {
                    docRow["BILL_ID"] = attachedBILL["BILL_ID"];
                }
                string fileName, type;
                // A changed name means a new path was chosen, so the file is reloaded and its type
                // derived again.
                if (!docRow["DOCUMENT_NAME", DataRowVersion.Original].Equals(
                            docRow["DOCUMENT_NAME", DataRowVersion.Current]))
                {
                    MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + Log.Instance.GetClientMessage("Updating: ") + docRow["DOCUMENT_NAME"].ToString();

                    // a file frissen lett cserélve a gridben
                    string fullPath = docRow["DOCUMENT_NAME"].ToString();
                    fileName = System.IO.Path.GetFileName(fullPath);
                    type = fullPath.Substring(fullPath.LastIndexOf(".") + 1);
                    fileContent = LoadDocument(fullPath, docRow);
                }
                else
                {
                    MainForm.Instance.StatusText = "Document-00029372 Módosítás:" + docRow["DOCUMENT_NAME"].ToString();
                    // With the name unchanged, no file is read and the stored name, type and null
                    // content go to the update.
                    fileName = docRow["DOCUMENT_NAME"].ToString();
                    type = docRow["FILE_TYPE"].ToString();
                    fileContent = null;
                }

                DataLayer.Instance.UpdateDocument(
                        docRow["DOCUMENT_ID"], fileName, docRow["DOCUMENT_STATUS_ID"], type,
                        docRow["PROJECT_ID"], docRow["VERSION"], fileContent, docRow["REMARK"], docRow["BILL_ID"], docRow["PARTNER_ID"],
                        docRow["DOC_ATTR_1"], docRow["DOC_ATTR_2"], docRow["DOC_ATTR_3"], docRow["DOC_ATTR_4"], docRow["DOC_ATTR_5"], "N");
                // After a reload, the path is cut back to the file name as on insert.
                docRow["DOCUMENT_NAME"] = fileName;
                docRow["FILE_TYPE"] = type;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(Log.Instance.GetClientMessage("Core-10000011") + " '" + docRow["DOCUMENT_NAME"].ToString() + "': " + ErrorForm.FormatMessage(ex) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow docRow)
        {
            try
            {
                // A deleted row's current values can no longer be read, so name and id come from
                // the Original version.
                MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + Log.Instance.GetClientMessage("Deleting: ") + docRow["DOCUMENT_NAME", DataRowVersion.Original].ToString();
                DataLayer.Instance.DeleteDocument(docRow["DOCUMENT_ID", DataRowVersion.Original]);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(Log.Instance.GetClientMessage("Core-10000010") + " '" + docRow["DOCUMENT_NAME", DataRowVersion.Original].ToString() + "': " + ErrorForm.FormatMessage(ex) + "\r\n");
            }
        }

    }
}
