/*
 * Holds an empty public class with no members beyond its parameterless constructor.
 */
namespace Siemens.NorsaRio.Office.Resources
{
    public class GlobalResources
    {
        public GlobalResources()
        {
        }
    }
}
