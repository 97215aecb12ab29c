/*
 * Event data naming the property whose validation state DelegateValidator reports as changed.
 */
using System;

namespace Telvimex.LabCore.UI.Renderer.Validators
{
    public class RevalidatingEventArgs : EventArgs
    {
        public RevalidatingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
