/*
 * An internal value pair holding a name and a resource number.
 */
namespace RallaTo.Display
{
    internal struct InstanceInfo
    {
        public string name;
        public int resourceNum;
    }
}
