/*
 * Converts model objects to and from XML by reflection and checks XML against XSD files. ToXml
 * walks public instance properties, naming elements after types or properties and dropping nested
 * nodes that carry no text. FromXml(object, XmlNode) walks the same properties and reads the child
 * elements with those names. Direct RequestBase subclasses instead use XmlNodeName for their root.
 * ValidareXML loads a schema from a path or URL, gathers all errors and warnings, and throws one
 * exception listing them.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using System.Collections;
using System.Reflection;
using System.Net.Http;
using System.Net;
using System.Security.Authentication;
using System.Net.Http.Headers;

namespace Po.Requests.Abstract
{
    /// <summary>
    /// Clasa de baza pentru functionarea implicita a obiectelor
    /// </summary>
    public abstract class XmlBase
    {
        /// <summary>
        /// Transforma un obiect in XmlNode
        /// </summary>
        /// <param name="instance">obiect</param>
        /// <param name="doc">document XmlDocument</param>
        /// <returns>XmlNode</returns>
        public virtual XmlNode ToXml(object instance, XmlDocument doc)
        {
            Type type = instance.GetType();
            string nodeName = type.Name;

            // Only direct subclasses of RequestBase get XmlNodeName; a class two levels below
            // falls back to its type name.
            if (type.BaseType == typeof(RequestBase))
            {
                nodeName = ((RequestBase)instance).XmlNodeName;
            }

            XmlNode node = doc.CreateNode(XmlNodeType.Element, nodeName, null);
            // Fields are not visited, so the configuration fields of RequestBase stay out of the
            // message. Null values are skipped entirely, while an empty string still yields an
            // empty element.
            foreach (PropertyInfo item in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = item.GetValue(instance, null);
                if (value != null)
                {
                    // Any generic value is treated as an IList. Each item is serialized
                    // recursively and appended only if it carries text somewhere below it.
                    if (value.GetType().IsGenericType)
                    {
                        foreach (var item2 in (IList)value)
                        {
                            XmlNode child = this.ToXml(item2, doc);
                            if (this.ValidateXmlNode(child)) node.AppendChild(child);
                        }
                    }
                    else if (value.GetType().BaseType == typeof(XmlNodeBase))
                    {
                        // Nested objects whose immediate base is XmlNodeBase become child elements
                        // named after their type, not the property. They are likewise dropped when
                        // empty.
                        XmlNode child = this.ToXml(value, doc);
                        if (this.ValidateXmlNode(child)) node.AppendChild(child);
                    }
                    else
                    {
                        // Scalars become an element named after the property, with ToString text;
                        // for example, f_action = 25 gives <f_action>25</f_action>.
                        XmlNode child = doc.CreateNode(XmlNodeType.Element, item.Name, null);
                        child.InnerText = value.ToString();
                        node.AppendChild(child);
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Metoda interna pentru validare XmlNode
        /// </summary>
        /// <param name="node">nodul</param>
        /// <returns>true/false</returns>
        protected virtual bool ValidateXmlNode(XmlNode node)
        {
            // A node counts as having content if some descendant text is non-empty. Trace:
            // <a>5</a> has a leaf text child "5", so it returns true; <b><a/></b> has only an
            // empty child, so it returns false.
            if (!node.HasChildNodes && string.IsNullOrEmpty(node.InnerText))
                return false;

            // Returns on the first child with content. If no child has any, a node with children
            // is rejected, while a leaf reaching this point is kept.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (this.ValidateXmlNode(item)) return true;
            }

            return !node.HasChildNodes;
        }

        /// <summary>
        /// Transforma XmlNode info de tip obiect bazat in cadrul modelului de comunicare cu PO
        /// </summary>
        /// <param name="instance">instance tip obiect</param>
        /// <param name="node">xml sursa</param>
        /// <returns></returns>
        public virtual XmlBase FromXml(object instance, XmlNode node)
        {
            Type type = instance.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // For direct RequestBase subclasses, the root must be named XmlNodeName or the type
            // name; any other name throws.
            if (type.BaseType == typeof(RequestBase))
            {                
                if (node.Name != ((RequestBase)instance).XmlNodeName && node.Name != type.Name)
                    throw new Exception("Invalid node name");
            }

            foreach (PropertyInfo item in properties)
            {
                // List properties must already hold a list instance, because items are appended to
                // the existing value. Calling FromXml twice on one object adds the items twice.
                if (item.PropertyType.IsGenericType)
                {
                    object value = item.GetValue(instance, null);
                    Type innerType = item.PropertyType.GetGenericArguments()[0];

                    // A plain name in SelectNodes matches direct children only, one item per child
                    // named after the item type.
                    foreach (XmlNode child in node.SelectNodes(innerType.Name))
                    {
                        XmlNodeBase newItem = (XmlNodeBase)Activator.CreateInstance(innerType);
                        ((IList)value).Add(newItem.FromXml(newItem, child));
                    }

                    item.SetValue(instance, value, null);
                }
                else if (item.PropertyType.BaseType == typeof(XmlNodeBase))
                {
                    // Nested objects are looked up by the property name, unlike ToXml, which names
                    // them by type. A new instance is assigned only when the child exists.
                    XmlNodeBase value = (XmlNodeBase)Activator.CreateInstance(item.PropertyType);
                    XmlNode child = node.SelectSingleNode(item.Name);

                    if (child != null)
                    {
                        item.SetValue(instance, value.FromXml(value, child), null);
                    }
                }
                else
                {
                    // Scalars are converted from the element text with Convert.ChangeType. A
                    // missing element leaves the property unchanged, and text that does not
                    // convert throws.
                    XmlNode child = node.SelectSingleNode(item.Name);

                    if (child != null)
                    {
                        item.SetValue(instance, Convert.ChangeType(child.InnerText, item.PropertyType), null);
                    }                        
                }
            }

            // Returns the same object that was passed in, now filled in place.
            return instance as XmlBase;
        }

        /// <summary>
        /// Trasforma xml in obiect XmlBase
        /// </summary>
        /// <param name="xml">xml sursa</param>
        /// <returns>obiect transformat</returns>
        public virtual XmlBase FromXml(System.Xml.XmlNode xml)
        {
            // Unlike the reflection version, this creates a new object via XmlSerializer for the
            // runtime type and leaves this instance untouched.
            using (MemoryStream xmlStream = new MemoryStream())
            {
                using (StreamWriter xmlWriter = new StreamWriter(xmlStream))
                {
                    xmlWriter.Write(xml.OuterXml);
                    xmlWriter.Flush();
                    // Rewinds the stream after writing; otherwise the serializer would start
                    // reading at the end.
                    xmlStream.Position = 0;

                    XmlSerializer serializer = new XmlSerializer(this.GetType());
                    XmlBase result = (XmlBase)serializer.Deserialize(xmlStream);
                    return result;
                }
            }
        }

        /// <summary>
        /// Validarea xml prin xsd
        /// </summary>
        /// <param name="xml">xml sursa</param>
        /// <param name="xsd_url">xsd url</param>
        /// <exception cref="Exception">Exceptie</exception>
        public virtual void ValidareXML(System.Xml.XmlDocument xml, string xsd_url)
        {
            // All schema-load and validation messages, warnings included, accumulate here
            // separated by "<br/>"; any text at all makes the method throw.
            string errorsValidareXML = "";
            // A process-wide setting, applied before a remote schema URL is fetched.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            using (XmlTextReader reader = new XmlTextReader(xsd_url))
            {
                // DTDs in the schema file are refused.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlSchema _schema = XmlSchema.Read(reader, (sender, e) =>
                                                        {
                                                            switch (e.Severity)
                                                            {
                                                                case XmlSeverityType.Error:
                                                                    errorsValidareXML += "Error: " + e.Message + "<br/>";
                                                                    break;
                                                                case XmlSeverityType.Warning:
                                                                    errorsValidareXML += "Warning: " + e.Message + "<br/>";
                                                                    break;
                                                            }
                                                        });
                // Adds to the document's schema set, so calling again on the same document adds
                // another schema.
                xml.Schemas.Add(_schema);

                ValidationEventHandler m_validationEvent = (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                };
                // With a handler, Validate reports problems through it instead of throwing, which
                // is why the method throws afterwards.
                xml.Validate(m_validationEvent);
            }
            if (errorsValidareXML.Length > 0)
            {
                // The heading uses the first child's name, which is "xml" when the document starts
                // with a declaration.
                throw new Exception(@"<h5>INVALID XML " + ((xml.ChildNodes[0] != null) ? xml.ChildNodes[0].Name : " ") + "</h5></br>" + errorsValidareXML);
            }
        }

        /// <summary>
        /// Validarea xml prin xsd
        /// </summary>
        /// <param name="xsd_url">xsd url</param>
        /// <exception cref="Exception">Exceptie</exception>
        public virtual void ValidareXML(string xsd_url)
        {
            // Validates the current property values rather than a stored document: the object is
            // first serialized into a fresh document.
            XmlDocument xml = new XmlDocument();
            xml.AppendChild(this.ToXml(this, xml));

            string errorsValidareXML = "";

            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            using (XmlTextReader reader = new XmlTextReader(xsd_url))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlSchema schema = XmlSchema.Read(reader, (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            errorsValidareXML += "Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += "Warning: " + e.Message + "<br/>";
                            break;
                    }
                });
                xml.Schemas.Add(schema);

                ValidationEventHandler m_validationEvent = (sender, e) =>
                {
                    switch (e.Severity)
                    {
                        case XmlSeverityType.Error:
                            // The prefixes differ slightly from the other overload: " Error: " and
                            // ";Warning: ".
                            errorsValidareXML += " Error: " + e.Message + "<br/>";
                            break;
                        case XmlSeverityType.Warning:
                            errorsValidareXML += ";Warning: " + e.Message + "<br/>";
                            break;
                    }
                };
                xml.Validate(m_validationEvent);
            }
            if (errorsValidareXML.Length > 0)
            {
                throw new Exception(@"<h5>INVALID XML " + ((xml.ChildNodes[0] != null) ? xml.ChildNodes[0].Name : " ") + "</h5></br>" + errorsValidareXML);
            }
        }
    }
}
