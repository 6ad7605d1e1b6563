/*
 * Base for web-socket handlers: subclasses supply opening and closing of the socket, and a shared
 * static helper pulls the payload out of a pipe-delimited event message.
 */
using System;
using System.Linq;

namespace net.pridalor.clientapi.ServletConnector
{
  abstract class IWebSocketHandler
  {
    private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    public abstract void OpenWebSocket();
    public abstract void CloseWebSocket();

    public static string ExtractEventContent(string message)
    {
      logger.Trace(">>> ExtractEventContent <{0}>", message);
      // Null or empty input throws ArgumentNullException before any split is tried.
      if (message == null || message.Count() == 0) throw new ArgumentNullException();

      // The message must split into exactly two parts on '|': "event|{...}" returns "{...}", while
      // "a|b|c" or text with no pipe throws ArgumentException, so a payload that itself contains
      // '|' is rejected.
      var elements = message.Split('|');
      if (elements.Count() != 2)
      {
        logger.Debug("Givent message <{0}> does not contain the expected number of elements after split but <{1}>", message, elements.Count());
        throw new ArgumentException();
      }

      logger.Trace("<<< ExtractEventContent <{0}>", elements[1]);
      return elements[1];
    }
  }
}
