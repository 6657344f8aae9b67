using System;
using System.Linq;
using Microsoft;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using Microsoft.SharePoint;
using BRADAVAN.Sharepoint.SiteServices;

namespace BRADAVAN.Sharepoint.ServiceManagement
{
    /// <summary>
    /// Repository for xml schemas of all services.
    /// </summary>
    internal class SchemaRepository : IRepository
    {
        #region FIELDS
        /// <summary>
        /// Both addresses are fixed at construction and used only when items are uploaded.
        /// </summary>
        private string m_SiteAddress;
        private string m_WebAddress; 
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the site address.
        /// </summary>
        public string SiteAddress
        {
            get { return m_SiteAddress; }
        }

        /// <summary>
        /// Gets the web address.
        /// </summary>
        public string WebAddress
        {
            get { return m_WebAddress; }
        } 
        #endregion

        #region IRepository MEMBERS
        /// <summary>
        /// Name of the repository.
        /// </summary>
        public string Name
        {
            // This is the list title, and ConvertToSPListItem passes it to Upload, so renaming it
            // points uploads at a different list.
            get { return "BRADAVANServicesSchemaRepository"; }
        }

        /// <summary>
        /// Name of the 'OwnerName' column of the repository.
        /// </summary>
        public string OwnerNameColumnName
        {
            get { return "OwnerName"; }
        }

        /// <summary>
        /// Name of the 'ItemName' column of the repository.
        /// </summary>
        public string ItemNameColumnName
        {
            get { return "ItemName"; }
        }

        /// <summary>
        /// Description of the repository
        /// </summary>
        public string Description
        {
            get { return "Stores xml schemas for all services."; }
        }

        /// <summary>
        /// Error code if the repository cannot be created.
        /// </summary>
        public string CantCreatedErrorCode
        {
            get { return "BRADAVAN.Sharepoint.ServiceManagement:Ex2"; }
        }

        /// <summary>
        /// Error code if the repository cannot be deleted.
        /// </summary>
        public string CantDeletedErrorCode
        {
            get { return "BRADAVAN.Sharepoint.ServiceManagement:Ex4"; }
        }

        #region IRepository MEMBERS
        /// <summary>
        /// Creates all needed columns of the repository.
        /// </summary>
        public void CreateColumns()
        {
            // Adds three required fields: two text columns and the multi-line "Query" note column.
            // DeleteColumns removes the same three names, so keep the two lists in step.
            SPList list = this.GetList();
            list.Fields.Add(OwnerNameColumnName, SPFieldType.Text, true);
            list.Fields.Add(ItemNameColumnName, SPFieldType.Text, true);
            list.Fields.Add("Query", SPFieldType.Note, true);
        }

        /// <summary>
        /// Deletes all columns of the repository.
        /// </summary>
        public void DeleteColumns()
        {
            SPList list = this.GetList();
            list.Fields.Delete(OwnerNameColumnName);
            list.Fields.Delete(ItemNameColumnName);
            list.Fields.Delete("Query");
        }

        /// <summary>
        /// Creates a key-value(ownername-schema) object instance from a sharepoint list item.
        /// </summary>
        /// <param name="spListItem"></param>
        /// <returns></returns>
        public BRADAVAN.Sharepoint.ServiceManagement.IRepositoryItem CreateItem(Microsoft.SharePoint.SPListItem spListItem)
        {
            // The schema comes from the item's attached file, not from a column. The names come
            // from the two required columns.
            SPFile spFile = spListItem.File;
            XmlSchema schema = ConvertToSchema(spFile.OpenBinary());

            return new SchemaRepositoryItem
                (spListItem[ItemNameColumnName].ToString(),
                spListItem[OwnerNameColumnName].ToString(), schema);
        }

        /// <summary>
        /// Converts an object instance into a sharepoint list item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public SPListItem ConvertToSPListItem(IRepositoryItem item)
        {
            // Upload stores the serialized schema as a file named after the item, in the list
            // called Name, under WebAddress.
            SiteManager manager = new SiteManager(this.SiteAddress);

            // Only SchemaRepositoryItem is accepted; any other IRepositoryItem makes this cast
            // throw InvalidCastException.
            SchemaRepositoryItem schemaItem = (SchemaRepositoryItem)item;
            byte[] fileContent = this.ConvertToByteArray(schemaItem.Schema);

            SPListItem spListItem = manager.Upload(Name, schemaItem.Name, fileContent, WebAddress);

            // The column values are set on the returned item, but this method does not call Update
            // on it.
            spListItem[ItemNameColumnName] = schemaItem.Name;
            spListItem[OwnerNameColumnName] = schemaItem.OwnerName;

            return spListItem;
        }
        #endregion
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Creates a new instance of the 'SchemaRepository' class.
        /// </summary>
        public SchemaRepository(string siteAddress, string webAddress)
        {
            this.m_WebAddress = webAddress;
            this.m_SiteAddress = siteAddress;
        }
        #endregion

        #region HELPER METHODS - BYTE ARRAY -> SCHEMA
        /// <summary>
        /// Parses the bytes with a null target namespace, so the schema's own targetNamespace is
        /// used. An invalid schema makes Add throw.
        /// </summary>
        private XmlSchema ConvertToSchema(Byte[] content)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            MemoryStream stream = new MemoryStream(content);
            XmlReader reader = XmlReader.Create(stream);

            XmlSchema schema = null;

            try
            {
                schemaSet.Add(null, reader);

                // Keeps the last schema the set yields. If the set is empty, the method returns
                // null.
                foreach (XmlSchema compSchema in schemaSet.Schemas())
                {
                    schema = compSchema;
                }
            }
            finally
            {
                stream.Close();
                reader.Close();
            }
            
            return schema;
        }

        /// <summary>
        /// Serializes the schema into memory and returns the raw bytes written.
        /// </summary>
        private byte[] ConvertToByteArray(XmlSchema schema)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(stream);
            // The stream is still empty here, so this array has length 0. It is replaced once the
            // schema has been written.
            byte[] content = new byte[stream.Length];

            try
            {
                schema.Write(writer);
                // XmlWriter buffers its output. Without Flush, ToArray could return a truncated or
                // empty document.
                writer.Flush();
                content = stream.ToArray();
            }
            finally
            {
                stream.Close();
                writer.Close();
            }

            return content;
        }
        #endregion
    }
}
