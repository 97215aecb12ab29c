/*
 * Extends the generic data model over RawDataSource rows with a list of melting steps. The builder
 * fills this list from the experiment, and it is excluded from XML serialization. Each step
 * carries its id, thermal program name and count of points to leave out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.DataModel;

using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// RawData DataModel Class.
    /// </summary>
    public class RawDataModel : DataModelBase<RawDataSource>
    {
        [XmlIgnore]
        public List<MeltingStep> MeltingSteps
        {
            get { return meltingSteps; }
        }
        private List<MeltingStep> meltingSteps = new List<MeltingStep>();

        public class MeltingStep
        {
            public Guid? Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public int PointsToLeaveOutCount
            {
                get;
                set;
            }
        }
    }
}
