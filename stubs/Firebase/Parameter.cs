// Stand-in for Firebase.Analytics.Parameter (Firebase Unity SDK): an event parameter's name and value.
namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue) : this(parameterName, (object)parameterValue)
        {
        }

        public Parameter(string parameterName, long parameterValue) : this(parameterName, (object)parameterValue)
        {
        }

        public Parameter(string parameterName, double parameterValue) : this(parameterName, (object)parameterValue)
        {
        }

        private Parameter(string parameterName, object parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }
}
