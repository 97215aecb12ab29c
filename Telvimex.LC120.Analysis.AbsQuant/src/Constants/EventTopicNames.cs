/*
 * Makes the shared infrastructure event topic names available under this module's namespace by
 * inheriting them.
 */
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Analysis.AbsQuant.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        public EventTopicNames() {
        }
    }
}
