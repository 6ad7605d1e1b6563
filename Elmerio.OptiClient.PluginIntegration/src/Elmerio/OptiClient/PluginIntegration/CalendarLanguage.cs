/*
 * Calendar languages whose numeric values PluginIntegrationParameters writes to and parses from
 * settings strings, with names such as pt_br kept as written.
 */
namespace Elmerio.OptiClient.PluginIntegration {
  public enum CalendarLanguage {
    ca = 1027,
    zh = 2052,
    cs = 1029,
    nl = 2067,
    en = 1033,
    fr = 1036,
    de = 1031,
    it = 1040,
    pt_br = 1046,
    pt = 2070,
    ru = 1049,
    es = 3082,
  }
}
