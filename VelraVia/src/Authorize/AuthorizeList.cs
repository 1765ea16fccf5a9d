/*
 * This is the XML root that GetAuthorize deserializes: an AuthorizeInfo element holding an
 * AuthorizeList of Authorize items.
 */
using System.Xml.Serialization;

namespace VelraVia.Authorize
{
    [XmlRoot("AuthorizeInfo")]
    public class AuthorizeList
    {
        private Authorized[] auth;
        [XmlArrayItem("Authorize")]
        [XmlArray("AuthorizeList")]
        public Authorized[] Authorizes
        {
            get { return auth; }
            set { auth = value; }
        }
    }
}
