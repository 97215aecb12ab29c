/*
 * Adds no members and makes the Infrastructure event topic names reachable under RawData.
 */
namespace Telvimex.LC120.RawData.Interface.Constants {
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames {
    }
}
