/*
 * Three choices for what an appointment's location shows; PluginIntegrationParameters persists
 * them as the integers 0 to 2.
 */
namespace Elmerio.OptiClient.PluginIntegration {
  public enum AppointmentLocationField {
    ConferenceNumberAndPIN = 0,
    ConferencePIN = 1,
    Blank = 2,
  }
}
