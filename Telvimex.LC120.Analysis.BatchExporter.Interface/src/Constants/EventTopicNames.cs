/*
 * Exposes the shared infrastructure event topic names under this module's namespace and adds none
 * of its own.
 */
namespace Telvimex.LC120.Analysis.BatchExporter.Interface.Constants
{
    public class EventTopicNames : Telvimex.LC120.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
