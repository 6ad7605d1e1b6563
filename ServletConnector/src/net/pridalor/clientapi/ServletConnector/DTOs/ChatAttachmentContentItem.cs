/*
 * Holds a chat attachment's file name, content type, url, size and date as settable properties.
 * ToString joins all five into one "Name: value" line, with null strings shown as empty.
 */
using System;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatAttachmentContentItem
    {
        public string FileName { get; set; }

        public string ContentType { get; set; }

        public string Url { get; set; }

        public int Size { get; set; }

        public DateTime Date { get; set; }

        public override string ToString()
        {
            return $"FileName: {FileName}, " +
                   $"ContentType: {ContentType}, " +
                   $"Url: {Url}, " +
                   $"Size: {Size}, " +
                   $"Date: {Date}";
        }
    }
}
