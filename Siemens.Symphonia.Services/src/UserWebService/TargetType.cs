namespace Siemens.Symphonia.Services.UserWebService {
    
    /// <summary>
    /// The kinds of a TargetDTO (its type).
    /// </summary>
    public static class TargetType {
        
        public const int phone = 0;
        
        public const int namedDeviceList = 1;
    }
}
