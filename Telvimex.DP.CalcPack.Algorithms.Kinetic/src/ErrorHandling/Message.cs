/*
 * An exception carrying an ErrorCode and a text; the text is kept in Text and is not passed to the
 * base Exception message.
 */
using System;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling
{
    public class Message : Exception
    {
        private ErrorCode id;

        private string messageText;

        public Message(int id, string text)
        {
            // The int is cast to ErrorCode without a range check.
            ErrorId = (ErrorCode) id;
            Text = text;
        }

        public Message(ErrorCode errorCode, string text)
        {
            ErrorId = errorCode;
            Text = text;
        }

        public ErrorCode ErrorId
        {
            get { return id; }
            set { id = value; }
        }

        public string Text
        {
            get { return messageText; }
            set { messageText = value; }
        }
    }
}
