/*
 * Fills Windows Forms ListView controls with lookup rows and reads one stored expression by its
 * ID. LoadExpression and LoadBIFs run their own queries through an OracleDataAdapter on
 * DataLayer.Instance.Connection. LoadUDFs builds its query from a ClientInfo entry after setting a
 * company view parameter, and it logs failures instead of throwing them. LoadProjects and
 * LoadNaturalBillTypes read tables already held by DataPool and keep only rows whose COMPANY_ID
 * text matches the given company ID.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Oracle.DataAccess.Client;

using Calmelix.Core;

using Calmelix.Log;

namespace Calmelix.Core.Forms
{
public class ListViewFillerHelper 
{

    /// <summary>
    /// The ID is passed as a bind parameter. Columns are read by position, in the order the select
    /// lists them. If no row matches, Rows[0] throws IndexOutOfRangeException. Null text columns
    /// become "" through ToString, but a null COMPANY_ID makes Convert.ToInt32 throw. The company
    /// ID comes back as a boxed int, in the form the other loaders accept.
    /// </summary>
    public void LoadExpression(int Ip_Natural_Expression_ID, out string Op_expressionText, out string Op_XML, out string Op_Desc, out Object Op_companyID)
    {
        OracleDataAdapter da = new OracleDataAdapter(String.Empty, DataLayer.Instance.Connection);
        DataSet ds = new DataSet();
        DataRow dr = null;

        da.SelectCommand.CommandText = "select THE_EXPRESSION, EXPRESSION_EDITOR_DATA, DESCRIPTION, COMPANY_ID  from V_SEC_NATURAL_EXPRESSIONS where NATURAL_EXPRESSION_ID = :NATURAL_EXPRESSION_ID";
        da.SelectCommand.Parameters.Add("NATURAL_EXPRESSION_ID", OracleDbType.Int32, Ip_Natural_Expression_ID, ParameterDirection.Input);
        da.Fill(ds, "NATURAL_EXPRESSION");

        dr = ds.Tables["NATURAL_EXPRESSION"].Rows[0];
        Op_expressionText = dr.ItemArray[0].ToString();
        Op_XML = dr.ItemArray[1].ToString();
        Op_Desc = dr.ItemArray[2].ToString();
        Op_companyID = Convert.ToInt32(dr.ItemArray[3]);
    }

    /// <summary>
    /// Clears the list and adds one row per built-in function, sorted by name, with name, parameter
    /// list and description as its columns.
    /// </summary>
    public void LoadBIFs(ListView lstv_BIF)
    {
        OracleDataAdapter da = new OracleDataAdapter(String.Empty, DataLayer.Instance.Connection);
        DataSet ds = new DataSet();
        DataRow dr = null;

        da.SelectCommand.CommandText = "select FUNTION_NAME, PARAMETER_LIST, DESCRIPTION from T_BUILT_IN_FUNCTIONS order by FUNTION_NAME";
        da.Fill(ds, "BUILT_IN_FUNCTIONS");

        lstv_BIF.Items.Clear();
        for (int i = 0; i < ds.Tables["BUILT_IN_FUNCTIONS"].Rows.Count; i++)
        {
            dr = ds.Tables["BUILT_IN_FUNCTIONS"].Rows[i];
            // Only the first sub-item gets explicit colours and a font, and each row gets its own
            // Font instance. An image index of -1 means the row shows no image.
            ListViewItem newItem =
                new ListViewItem(new[] { new ListViewItem.ListViewSubItem(null, dr.ItemArray[0].ToString(), SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))), 
                    new ListViewItem.ListViewSubItem(null, dr.ItemArray[1].ToString()),
                    new ListViewItem.ListViewSubItem(null, dr.ItemArray[2].ToString())}, -1);
            lstv_BIF.Items.Add(newItem);
        }
    }

    public void LoadUDFs(ListView lstv_UDF, Object CompanyId)
    {
        // The query text and the source table name both come from this entry: select part, then
        // data source, then order-by part.
        ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["MACRO_MANAGER"];
        DataSet ds = new DataSet();

        try
        {
            try
            {
                Log.Instance.BeginJob("Core-00692104");

                // The view parameter is set with the company ID before the select is built and
                // run.
                DataLayer.Instance.SetViewParam("VP_COMPANYS_NATURAL_FUNCTIONS", "COMPANY_ID", Convert.ToInt32(CompanyId));
                ds.Clear();
                DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                DataLayer.Instance.DataAdapter.Fill(ds, clientInfo.DataSource);

                lstv_UDF.Items.Clear();
                for (int i = 0; i < ds.Tables[clientInfo.DataSource].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[clientInfo.DataSource].Rows[i];
                    ListViewItem newItem =
                        new ListViewItem(new[] { new ListViewItem.ListViewSubItem(null, dr["USER_FUNCTION_NAME"].ToString(), SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))), 
                            new ListViewItem.ListViewSubItem(null, dr["FUNCTION_PARAMETERS"].ToString()),
                            new ListViewItem.ListViewSubItem(null, dr["DESCRIPTION"].ToString()),
                            new ListViewItem.ListViewSubItem(null, dr["FUNCTION_ID"].ToString())}, -1);
                    lstv_UDF.Items.Add(newItem);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller gets no signal and the list
                // may be empty or only partly filled. The finally block always ends the job begun
                // above.
                Log.Instance.HandleException(ex);
            }
        }
        finally
        {
            Log.Instance.EndJob();
        }
    }

    /// <summary>
    /// Rows are filtered by comparing COMPANY_ID as text, so a CompanyId holding the int 5 matches
    /// a cell whose text is "5". The second column shows the row's first field.
    /// </summary>
    public void LoadProjects(ListView lstv_PRO, Object CompanyId)
    {
        DataRow dr = null;

        lstv_PRO.Items.Clear();
        DataTable projects = DataPool.Instance.GetProjects("ALL_PROJECTS");
        for (int i = 0; i < projects.Rows.Count; i++)
        {
            dr = projects.Rows[i];
            if (dr["COMPANY_ID"].ToString() == CompanyId.ToString())
            {
                ListViewItem newItem =
                    new ListViewItem(new[] { new ListViewItem.ListViewSubItem(null, dr["PROJECT_NAME"].ToString(), SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))), 
                        new ListViewItem.ListViewSubItem(null, dr.ItemArray[0].ToString())}, -1);
                lstv_PRO.Items.Add(newItem);
            }
        }
    }

    /// <summary>
    /// Uses the same text comparison on COMPANY_ID. The second and third columns are trimmed, and
    /// the last column shows the row's first field.
    /// </summary>
    public void LoadNaturalBillTypes(ListView lstv_NBT, Object CompanyId)
    {
        DataRow dr = null;

        lstv_NBT.Items.Clear();
        for (int i = 0; i < DataPool.Instance.VariableTypes.Tables["NATURAL_BILL_TYPES"].Rows.Count; i++)
        {
            dr = DataPool.Instance.VariableTypes.Tables["NATURAL_BILL_TYPES"].Rows[i];
            if (dr["COMPANY_ID"].ToString() == CompanyId.ToString())
            {
                ListViewItem newItem =
                    new ListViewItem(new[] { new ListViewItem.ListViewSubItem(null, dr["NATURAL_BILL_TYPE_NAME"].ToString(), SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)))), 
                        new ListViewItem.ListViewSubItem(null, dr.ItemArray[2].ToString().Trim()),
                        new ListViewItem.ListViewSubItem(null, dr.ItemArray[3].ToString().Trim()),
                        new ListViewItem.ListViewSubItem(null, dr.ItemArray[0].ToString())}, -1);
                lstv_NBT.Items.Add(newItem);
            }
        }
    }
}
}
