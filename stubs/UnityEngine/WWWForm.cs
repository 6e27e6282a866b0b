// Stand-in for the Unity engine's WWWForm: the fields of a form post.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            data[fieldName] = contents;
        }

        public void AddField(string fieldName, string value)
        {
            data[fieldName] = System.Text.Encoding.UTF8.GetBytes(value);
        }
    }
}
