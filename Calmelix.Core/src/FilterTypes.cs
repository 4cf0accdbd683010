/*
 * Eight XML-serializable filter types derive from Filter, each adding a table alias (and most a
 * project hierarchy method) and pairing a static XmlSerializer with Deserialize, ToString and
 * Save. Every property getter calls InitializeIfLazy first; that method asks the base for an
 * instance and, when one comes back, copies the subclass fields from it and clears
 * isLazyInitialized. ToString and Save both initialize before serializing, so the XML holds the
 * copied values. ToString writes compact XML to a string, while Save writes indented UTF-8 XML to
 * a file. Each type also keeps its own static CommonColumnDefinitionList, shared by all its
 * instances and not written to the XML.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Calmelix.Core
{
    /// <summary>
    /// Root element FINANCIAL_BILL_FILTER_TY. Alone among these filters it also carries
    /// FinancialFilterType, so its InitializeIfLazy copies three fields instead of two.
    /// </summary>
    [XmlRootAttribute(ElementName = "FINANCIAL_BILL_FILTER_TY")]
    public class FinancialFilter : Filter
    {
        /// <summary>
        /// One serializer per type, built when the class is first used and shared by Deserialize,
        /// ToString and Save. XmlSerializer writes no static members, so neither this nor
        /// CommonColumnDefinitionList appears in the XML.
        /// </summary>
        protected static XmlSerializer serializer = new XmlSerializer(typeof(FinancialFilter));

        /// <summary>
        /// Starts empty rather than null, so a new filter still serializes a FINANCIAL_FILTER_TYPE
        /// element even when it was never set.
        /// </summary>
        private string financialFilterType = string.Empty;
        private int projectHierarchyMethod;       
        /// <summary>
        /// Default alias is B. It is replaced when InitializeIfLazy copies from the base-supplied
        /// instance, or when the XML supplies TABLE_ALIAS.
        /// </summary>
        private string tableAlias = "B";

        /// <summary>
        /// Static, so every FinancialFilter shares one list. Its accessor neither initializes nor
        /// copies it, and each filter class keeps its own separate list.
        /// </summary>
        private static ColumnDefinitionList commonColumnDefinitionList;
     
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        /// <summary>
        /// creatorEmployeeId is declared in the base class; this property only adds the element
        /// name and the lazy-load step.
        /// </summary>
        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            // The getter runs InitializeIfLazy before reading, so any pending lazy state is
            // resolved before the value is returned.
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "FINANCIAL_FILTER_TYPE")]
        public string FinancialFilterType
        {
            get { InitializeIfLazy(); return financialFilterType; }
            // Setters skip initialization. If the base still returns an instance later, the next
            // getter call overwrites a value set here with the one InitializeIfLazy copies.
            set { financialFilterType = value; }
        }

        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances during
        /// Deserialize.
        /// </summary>
        public FinancialFilter()
        {
        }

        /// <summary>
        /// The base decides whether there is anything to load. A null result leaves the fields as
        /// they are, while a returned instance supplies this type's own fields.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                // The cast throws InvalidCastException if the base hands back a Filter of another
                // type.
                FinancialFilter instance = (FinancialFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.financialFilterType = instance.financialFilterType;
                this.tableAlias = instance.tableAlias;
                // Cleared only after all three subclass fields have been copied from the returned
                // instance.
                isLazyInitialized = false;
            }
            // Returns the base's result unchanged, so callers can tell whether a copy happened.
            return _instance;
        }

        /// <summary>
        /// Reads one FINANCIAL_BILL_FILTER_TY element with the shared serializer. Malformed or
        /// mismatched XML surfaces as InvalidOperationException from XmlSerializer, and the reader
        /// is left open for the caller.
        /// </summary>
        public static FinancialFilter Deserialize(XmlTextReader reader)
        {
            FinancialFilter filter = (FinancialFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Returns the filter as unindented XML text after resolving any pending load.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            // The current isLazyInitializing value is saved so the finally block can put it back,
            // leaving nested or failing calls as they found it.
            bool flag = isLazyInitializing;
            try
            {
                // Held true for the whole serialization, during which the serializer reads every
                // property through getters that call InitializeIfLazy.
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                // Formatting.None writes no line breaks or indentation, so the result is a single
                // line.
                xmlWriter.Formatting = Formatting.None;
                // columnDefinitionList is parked in temp and set to null while serializing, so the
                // serializer sees no list there. It is reattached as soon as Serialize returns.
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                // Closing the XmlTextWriter also closes the StringWriter, but
                // StringWriter.ToString still returns the accumulated text afterwards.
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Writes the filter as indented XML to the file at path, creating the file or replacing
        /// its contents.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            // XmlTextWriter opens the file itself; with Encoding.UTF8 its preamble makes the file
            // start with a UTF-8 byte order mark.
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            // Unlike ToString, this leaves columnDefinitionList and isLazyInitializing untouched,
            // so the object is serialized exactly as it stands after the load.
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Same pattern as FinancialFilter under root ACCOUNT_FILTER_TY, carrying a project hierarchy
    /// method and a table alias but no filter-type string.
    /// </summary>
    [XmlRootAttribute(ElementName = "ACCOUNT_FILTER_TY")]
    public class AccountFilter : Filter
    {
        /// <summary>
        /// A separate static serializer bound to AccountFilter. No constructor here replaces it, so
        /// it stays the one built at type initialization.
        /// </summary>
        protected static XmlSerializer serializer = new XmlSerializer(typeof(AccountFilter));

        /// <summary>
        /// Defaults to 0 until it is set, read from XML or copied by InitializeIfLazy.
        /// </summary>
        private int projectHierarchyMethod;
        private string tableAlias = "B";

        /// <summary>
        /// Shared by all AccountFilter instances and distinct from the lists of the other filter
        /// types.
        /// </summary>
        private static ColumnDefinitionList commonColumnDefinitionList;

        // Filter
        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            // Resolves pending lazy state before reading the inherited field.
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            // Setting the alias does not trigger initialization. If the base still returns an
            // instance later, InitializeIfLazy replaces this value with the copied one.
            set { tableAlias = value; }
        }

        /// <summary>
        /// Copies projectHierarchyMethod and tableAlias from the base-supplied instance, then
        /// clears isLazyInitialized. A null from the base leaves everything unchanged.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                AccountFilter instance = (AccountFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }

        /// <summary>
        /// Expects an ACCOUNT_FILTER_TY root. The serializer creates the object through the
        /// implicit parameterless constructor, then assigns each element through the property
        /// setters, which do not trigger lazy loading.
        /// </summary>
        public static AccountFilter Deserialize(XmlTextReader reader)
        {
            AccountFilter filter = (AccountFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Declared after the instance members but behaves like the other types' static list: it is
        /// not serialized and is shared per class.
        /// </summary>
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        /// <summary>
        /// Follows the same steps as FinancialFilter.ToString: load, raise the flag, detach
        /// columnDefinitionList, write compact XML, then restore the flag.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Initializes first so any pending values are in place before the file is written.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Serialized under root NATURAL_BILL_FILTER_TY, so output from Save and ToString names that
    /// element, not the class.
    /// </summary>
    [XmlRootAttribute(ElementName = "NATURAL_BILL_FILTER_TY")]
    public class VariableFilter : Filter
    {
        /// <summary>
        /// Initialized statically and replaced again each time the constructor below runs.
        /// </summary>
        protected static XmlSerializer serializer = new XmlSerializer(typeof(VariableFilter));

        private int projectHierarchyMethod;
        private string tableAlias = "B";

        private static ColumnDefinitionList commonColumnDefinitionList;

        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }


        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        /// <summary>
        /// Each construction, including the one XmlSerializer performs inside Deserialize, assigns
        /// a new XmlSerializer for VariableFilter to the static field. Later calls use that newest
        /// instance.
        /// </summary>
        public VariableFilter()
        {
            serializer = new XmlSerializer(typeof(VariableFilter));
        }

        /// <summary>
        /// Same two-field copy as AccountFilter, cast to VariableFilter.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                VariableFilter instance = (VariableFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }
        
        /// <summary>
        /// Reads through whichever serializer the static field holds at call time.
        /// </summary>
        public static VariableFilter Deserialize(XmlTextReader reader)
        {
            VariableFilter filter = (VariableFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Returns one-line XML for this VariableFilter; temp holds the column list only across the
        /// Serialize call.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Passes an explicitly empty XmlSerializerNamespaces, as every Save here does.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }

    }

    /// <summary>
    /// Root PROJECT_FILTER_TY. Like FinancialFilter it never reassigns its serializer, since its
    /// constructor is empty.
    /// </summary>
    [XmlRootAttribute(ElementName = "PROJECT_FILTER_TY")]
    public class ProjectFilter : Filter
    {
        protected static XmlSerializer serializer = new XmlSerializer(typeof(ProjectFilter));

        private int projectHierarchyMethod;
        /// <summary>
        /// Defaults to B, as in every filter here except ServicesFilter.
        /// </summary>
        private string tableAlias = "B";

        private static ColumnDefinitionList commonColumnDefinitionList;
   
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }
        
        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        /// <summary>
        /// Empty public constructor kept for XmlSerializer, which needs a parameterless one.
        /// </summary>
        public ProjectFilter()
        {
        }

        /// <summary>
        /// A null from the base leaves this object's fields as they are; otherwise the hierarchy
        /// method and alias are copied over.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                ProjectFilter instance = (ProjectFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }

        /// <summary>
        /// Static, so it can be called without an instance. The result is cast and returned without
        /// further checks or loading.
        /// </summary>
        public static ProjectFilter Deserialize(XmlTextReader reader)
        {
            ProjectFilter filter = (ProjectFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Calls InitializeIfLazy before capturing the flag, so the load runs with
        /// isLazyInitializing at its original value.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Produces indented output; each Save call opens its own XmlTextWriter on the path.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }
    /// <summary>
    /// Root ITEM_FILTER_TY. It has the same members as ProjectFilter, except that its constructor
    /// rebuilds the static serializer.
    /// </summary>
    [XmlRootAttribute(ElementName = "ITEM_FILTER_TY")]
    public class ItemFilter : Filter
    {
        protected static XmlSerializer serializer = new XmlSerializer(typeof(ItemFilter));

        private int projectHierarchyMethod;
        private string tableAlias = "B";

        private static ColumnDefinitionList commonColumnDefinitionList;
        
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }


        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        public ItemFilter()
        {
            // Rebuilds the type-wide serializer on every new ItemFilter, which affects all
            // instances.
            serializer = new XmlSerializer(typeof(ItemFilter));
        }

        /// <summary>
        /// Example: if the base returns an instance whose tableAlias is C, this filter's alias
        /// becomes C and isLazyInitialized becomes false. A null return keeps B.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                ItemFilter instance = (ItemFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }
        
        /// <summary>
        /// The cast is to ItemFilter, the serializer's own type, so it cannot fail once Deserialize
        /// returns.
        /// </summary>
        public static ItemFilter Deserialize(XmlTextReader reader)
        {
            ItemFilter filter = (ItemFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Same compact-XML sequence as the other types, using ItemFilter's serializer.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// The encoding is fixed to UTF-8 whatever the caller needs; the formatting is indented.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Root PARTNER_FILTER_TY. It has no project hierarchy method, so its own elements are just
    /// CREATOR_EMPLOYEE_ID and TABLE_ALIAS, alongside whatever the base class contributes.
    /// </summary>
    [XmlRootAttribute(ElementName = "PARTNER_FILTER_TY")]
    public class PartnerFilter : Filter
    {
        protected static XmlSerializer serializer = new XmlSerializer(typeof(PartnerFilter));

        private string tableAlias = "B";

        private static ColumnDefinitionList commonColumnDefinitionList;
        
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }
        
        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        public PartnerFilter()
        {
            // Replaces the shared serializer on every construction, as ItemFilter does.
            serializer = new XmlSerializer(typeof(PartnerFilter));
        }

        /// <summary>
        /// Only tableAlias is copied from the base-supplied instance before isLazyInitialized is
        /// cleared.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                PartnerFilter instance = (PartnerFilter)_instance;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }

        /// <summary>
        /// Expects a PARTNER_FILTER_TY root element.
        /// </summary>
        public static PartnerFilter Deserialize(XmlTextReader reader)
        {
            PartnerFilter filter = (PartnerFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// After Serialize, the original column list is reattached before the writer is flushed and
        /// closed.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Loads first, then writes indented UTF-8 XML to path.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Root SCHEDULE_FILTER_TY, which differs from the class name. Like PartnerFilter it carries
    /// only a table alias beyond the creator id.
    /// </summary>
    [XmlRootAttribute(ElementName = "SCHEDULE_FILTER_TY")]
    public class ServicesFilter : Filter
    {
        protected static XmlSerializer serializer = new XmlSerializer(typeof(ServicesFilter));

        /// <summary>
        /// The default alias here is Vsch, the only filter whose default is not B.
        /// </summary>
        private string tableAlias = "Vsch";

        private static ColumnDefinitionList commonColumnDefinitionList;
        
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        public ServicesFilter()
        {
            // Each new instance rebuilds the shared serializer.
            serializer = new XmlSerializer(typeof(ServicesFilter));
        }

        /// <summary>
        /// Copies tableAlias only. A null base result keeps Vsch or whatever value was set.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                ServicesFilter instance = (ServicesFilter)_instance;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }

        /// <summary>
        /// Reads a SCHEDULE_FILTER_TY element; the serializer rejects an element with any other
        /// name.
        /// </summary>
        public static ServicesFilter Deserialize(XmlTextReader reader)
        {
            ServicesFilter filter = (ServicesFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Serializes with the flag raised and the column list detached, then restores the flag in
        /// finally.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                ColumnDefinitionList temp = this.columnDefinitionList;
                this.columnDefinitionList = null;
                serializer.Serialize(xmlWriter, this);
                this.columnDefinitionList = temp;
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Persists the current values as indented XML. CommonColumnDefinitionList, being static,
        /// is not included.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Root DOCUMENT_FILTER_TY, with a creator id, a project hierarchy method and a table alias.
    /// </summary>
    [XmlRootAttribute(ElementName = "DOCUMENT_FILTER_TY")]
    public class DocumentFilter : Filter
    {
        /// <summary>
        /// Built at type initialization and rebuilt by the constructor below.
        /// </summary>
        protected static XmlSerializer serializer = new XmlSerializer(typeof(DocumentFilter));

        private int projectHierarchyMethod;
        private string tableAlias = "B";

        private static ColumnDefinitionList commonColumnDefinitionList;
        
        // Filter
        public static ColumnDefinitionList CommonColumnDefinitionList
        {
            get { return commonColumnDefinitionList; }
            set { commonColumnDefinitionList = value; }
        }

        [XmlElementAttribute(ElementName = "CREATOR_EMPLOYEE_ID")]
        public int CreatorEmployeeId
        {
            get { InitializeIfLazy(); return creatorEmployeeId; }
            set { creatorEmployeeId = value; }
        }

        [XmlElementAttribute(ElementName = "PROJECT_HIERARCHY_METHOD")]
        public int ProjectHierarchyMethod
        {
            get { InitializeIfLazy(); return projectHierarchyMethod; }
            set { projectHierarchyMethod = value; }
        }

        [XmlElementAttribute(ElementName = "TABLE_ALIAS")]
        public string TableAlias
        {
            get { InitializeIfLazy(); return tableAlias; }
            set { tableAlias = value; }
        }

        public DocumentFilter()
        {
            // Every new DocumentFilter rebuilds the static serializer.
            serializer = new XmlSerializer(typeof(DocumentFilter));
        }

        /// <summary>
        /// Copies projectHierarchyMethod and tableAlias, then clears isLazyInitialized.
        /// </summary>
        public override Filter InitializeIfLazy()
        {
            Filter _instance = base.InitializeIfLazy();
            if (_instance != null)
            {
                DocumentFilter instance = (DocumentFilter)_instance;
                this.projectHierarchyMethod = instance.projectHierarchyMethod;
                this.tableAlias = instance.tableAlias;
                isLazyInitialized = false;
            }
            return _instance;
        }

        /// <summary>
        /// Returns a DocumentFilter built by the serializer; no lazy loading runs here.
        /// </summary>
        public static DocumentFilter Deserialize(XmlTextReader reader)
        {
            DocumentFilter filter = (DocumentFilter)serializer.Deserialize(reader);
            return filter;
        }

        /// <summary>
        /// Differs from the other ToString methods in one step: columnDefinitionList is not
        /// detached, so the serializer sees it as it currently stands.
        /// </summary>
        public override string ToString()
        {
            this.InitializeIfLazy();
            bool flag = isLazyInitializing;
            try
            {
                this.isLazyInitializing = true;
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlWriter = new XmlTextWriter(writer);
                xmlWriter.Formatting = Formatting.None;
                serializer.Serialize(xmlWriter, this);
                xmlWriter.Flush();
                xmlWriter.Close();
                return writer.ToString();
            }
            finally
            {
                this.isLazyInitializing = flag;
            }
        }

        /// <summary>
        /// Follows the same write path as the other Save methods: initialize, open a UTF-8 writer
        /// on path, serialize with explicit empty namespaces, flush, then close.
        /// </summary>
        public void Save(string path)
        {
            this.InitializeIfLazy();
            XmlTextWriter xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
            xmlWriter.Formatting = Formatting.Indented;
            serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
        }
    }
}
