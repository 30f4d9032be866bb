using System;
using System.Collections.Generic;
using System.Xml;

namespace Calleno.OpenCNC
{
    public class Cycle
    {
        private string m_szCycleName = "";
        private List<Field> m_FieldList = new List<Field>();

        public Cycle()
        {
            //do nothing
        }

        /// <summary>
        /// Throws if the XML is malformed or if the root or any field element lacks its name or
        /// value attribute.
        /// </summary>
        public Cycle(string szLineXml)
        {
            //create xml document
            XmlDocument oXmlDoc = new XmlDocument();
            // The whole input is lowercased before parsing, so element and attribute names must be
            // looked up in lowercase, and the cycle name and field values come back lowercased
            // too.
            oXmlDoc.LoadXml(szLineXml.ToLower() );

            //get root element
            XmlNode oRootElement = oXmlDoc.DocumentElement;

            //get cycle name
            m_szCycleName = oRootElement.Attributes["name"].Value;

            //get field list
            XmlNodeList FieldNodeList = oRootElement.SelectNodes("field");
            Field oField;
            foreach (XmlNode oFieldNode in FieldNodeList)
            {
                // Going through the constructor skips the szFieldValue setter, so an empty value
                // read from XML stays empty here.
                oField = new Field(oFieldNode.Attributes["name"].Value, oFieldNode.Attributes["value"].Value);
                m_FieldList.Add(oField);
            }
        }

        public string szCycleName
        {
            get { return m_szCycleName; }
            set { m_szCycleName = value; }
        }

        public List<Field> FieldList
        {
            get { return m_FieldList; }
            set { m_FieldList = value; }
        }

        /// <summary>
        /// Writes capitalized names, so the output only reads back through the lowercasing
        /// constructor; returns an empty string when no cycle name is set.
        /// </summary>
        internal string GetLineXml()
        {
            if (m_szCycleName.Length <= 0) return "";

            //create new ( empty ) xml doc
            XmlDocument oXmlDoc = new XmlDocument();
            XmlElement oRootNode = oXmlDoc.CreateElement("Cycle");

            //set cycle name
            oRootNode.SetAttribute("Name", m_szCycleName);

            //create field nodes
            XmlElement oFieldNode;
            foreach(Field oField in m_FieldList)
            {
                //create new field node
                oFieldNode = oXmlDoc.CreateElement("Field");

                //set field name and value
                oFieldNode.SetAttribute("Name", oField.szFieldName);
                oFieldNode.SetAttribute("Value", oField.szFieldValue);

                //append field node to root element
                oRootNode.AppendChild(oFieldNode);
            }

            //append root node to doc
            oXmlDoc.AppendChild(oRootNode);

            return oXmlDoc.OuterXml;
        }
    }

    /// <summary>
    /// One named value of a cycle; the name and value become XML attributes.
    /// </summary>
    public class Field
    {
        private string m_szFieldName;
        private string m_szFieldValue;

        public Field(string szFieldName, string szFieldValue)
        {
            m_szFieldName = szFieldName;
            m_szFieldValue = szFieldValue;
        }

        public string szFieldName
        {
            get { return m_szFieldName; }
            set { m_szFieldName = value; }
        }

        public string szFieldValue
        {
            get { return m_szFieldValue; }
            // Throws on a null value, since its length is read.
            set 
            {
                //if a certain field is empty, the library will freeze.
                if(value.Length == 0)
                {
                    //so we'll just give it a 'new line' field, which is the same as empty.
                    m_szFieldValue = "\n";
                }
                else
                {
                    m_szFieldValue = value; 
                }
            }
        }
    }
}
