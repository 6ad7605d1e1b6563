/*
 * Carries a DeviceListDTO reply as a ServiceResultArgs. The list constructor passes true to the
 * base and keeps the list, while the exception and flag constructors leave DeviceListDto null.
 */
using System;
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.Symphonia.Services.UserService
{
    public class DeviceListDtoResultArgs : ServiceResultArgs
    {
        private DeviceListDTO m_DeviceListDto;

        /// <summary>
        /// A null list is still stored, and the result is still built with true.
        /// </summary>
        public DeviceListDtoResultArgs(DeviceListDTO DeviceListDto) :
            base(true)
        {
            m_DeviceListDto = DeviceListDto;
        }

        public DeviceListDtoResultArgs(Exception ex) :
            base(ex)
        {
        }

        public DeviceListDtoResultArgs(bool Successful) :
            base(Successful)
        {
        }

        public DeviceListDTO DeviceListDto
        {
            get { return m_DeviceListDto; }
        }
    }
}
