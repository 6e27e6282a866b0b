// Stand-in for the Firebase SDK's analytics event parameter.
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string name;
        private readonly object value;

        public Parameter(string name, string value) : this(name, (object)value)
        {
        }

        public Parameter(string name, long value) : this(name, (object)value)
        {
        }

        public Parameter(string name, double value) : this(name, (object)value)
        {
        }

        private Parameter(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public override string ToString()
        {
            return name + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", value);
        }
    }
}
