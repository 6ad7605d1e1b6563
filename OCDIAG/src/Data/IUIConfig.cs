/*
 * Declares seven readable and writable bool flags, one per named component.
 */
namespace OCDIAG.Data
{
    public interface IUIConfig
    {
        bool ODC { get; set; }
        bool OLK { get; set; }
        bool NOTES { get; set; }
        bool SAMETIME { get; set; }
        bool VSTO { get; set; }
        bool TEAMCENTER { get; set; }
        bool LYNC { get; set; }
    }
}
