// Engine stand-in: form fields for a WWW post, url-encoded.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private List<string> mFields = new List<string>();

        public void AddField(string _name, string _value)
        {
            // Spaces become %20 here, where Unity's escaping writes +.
            mFields.Add(Uri.EscapeDataString(_name) + "=" + Uri.EscapeDataString(_value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", mFields)); }
        }
    }
}
