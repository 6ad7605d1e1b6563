/*
 * Wraps a DeviceDTO service reply as a ServiceResultArgs. Only the DTO constructor stores a
 * device, so DeviceDto stays null after the exception or flag constructor.
 */
using System;
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.Symphonia.Services.UserService
{
    public class DeviceDtoResultArgs : ServiceResultArgs
    {
        private DeviceDTO m_DeviceDTO;

        public DeviceDtoResultArgs(DeviceDTO DeviceDto) :
            base(true)
        {
            m_DeviceDTO = DeviceDto;
        }

        public DeviceDtoResultArgs(Exception ex) :
            base(ex)
        {
        }

        /// <summary>
        /// Passes the flag through unchanged and stores no DTO, so DeviceDto is null even when the
        /// flag is true.
        /// </summary>
        public DeviceDtoResultArgs(bool Successful) :
            base(Successful)
        {
        }

        public DeviceDTO DeviceDto
        {
            get { return m_DeviceDTO; }
        }
    }
}
