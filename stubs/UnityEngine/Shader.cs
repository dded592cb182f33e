// Stand-in for Unity's Shader: nothing is drawn, so a shader is just its name.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
