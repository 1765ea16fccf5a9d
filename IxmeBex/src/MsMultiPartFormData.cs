using System;
using System.Collections.Generic;
using System.Text;

namespace IxmeBex
{
    /// <summary>
    /// Builds a multipart/form-data body: form fields and one or more files, each part separated by Boundary.
    /// PrepareFormData closes the body; GetFormData returns its bytes.
    /// </summary>
    public class MsMultiPartFormData
    {
        private readonly List<byte> formData = new List<byte>();
        private readonly Encoding encoding = Encoding.UTF8;

        public string Boundary { get; private set; }

        public MsMultiPartFormData()
        {
            Boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
        }

        public void AddFormField(string key, string value)
        {
            Append(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", Boundary, key, value));
        }

        public void AddStreamFile(string fileField, string fileName, byte[] fileContent)
        {
            Append(string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
                Boundary, fileField, fileName));
            formData.AddRange(fileContent);
            Append("\r\n");
        }

        public void PrepareFormData()
        {
            Append("--" + Boundary + "--\r\n");
        }

        public List<byte> GetFormData()
        {
            return formData;
        }

        private void Append(string text)
        {
            formData.AddRange(encoding.GetBytes(text));
        }
    }
}
