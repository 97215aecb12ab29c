using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Telvimex.DP.CalcPack.Tools.RawDataLib;

namespace Telvimex.DP.CalcPack.Tools.RawDataLib
{
    /// <summary>
    /// Represents a well object.
    /// This object only holds measurement data for a single well.
    /// </summary>
    [Serializable]
    public class Well
    {
        /// <summary>
        /// List of programs for this well
        /// </summary>
        readonly private Dictionary< int, Program > programs;

        /// <summary>
        /// Initializes a new instance of the <see cref="Well"/> class.
        /// </summary>
        public Well()
        {
            this.programs = new Dictionary<int, Program>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Well"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        public Well(int position)
            : this()
        {
            this.Position = position;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Well"/> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="positionName">Name of the position.</param>
        public Well(int position, string positionName)
            : this(position)
        {
            this.PositionName = positionName;
        }

        [XmlAttribute]
        public int Position { get; set; }

        [XmlAttribute]
        public string PositionName { get; set; }

        /// <summary>
        /// XmlSerializer reads and writes programs only through this array property.
        /// </summary>
        [XmlArray(IsNullable = false), XmlArrayItem(IsNullable = false)]
        public Program[] Programs 
        {
            get
            {
                return Utilities<Program>.ConvertToArray(programs);
            }
            set
            {
                // Clearing first makes a null value leave the well with no programs.
                programs.Clear();
                if (value != null)
                {
                    foreach (Program program in Utilities<Program>.Convert(value))
                    {
                        // Programs are keyed by Id, so two programs with the same Id in the XML
                        // make the setter throw.
                        programs.Add(program.Id, program);
                    }
                }
            }
        }

        /// <summary>
        /// Method to add a program to the well object
        /// </summary>
        /// <param name="program">the program to add</param>
        public void AddProgram(Program program)
        {
            if (program != null)
            {
                // Throws if a program with this Id already exists; changing a program's Id after
                // adding it does not update its key.
                programs.Add(program.Id, program);
            }
        }

        /// <summary>
        /// Returns a program for this well
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>A <see cref="Program"/></returns>
        public Program Program(int id)
        {
            return Utilities<Program>.Item<int>(id, programs);
        }
    }
}
