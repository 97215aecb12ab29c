/*
 * Input set of RdfOriginalCurve items that also records the file's info, format and hash, and can
 * copy itself with CloneSet.
 */
namespace Telvimex.DP.CalcPack.Tools.Data
{
	using System.IO;

    public class RdfInputSet : InputSet<RdfOriginalCurve>
    {
        public FileInfo FileInfo { get; set; }
        public string FileFormat { get; set; }
        public string FileHash { get; set; }

        public RdfInputSet()
        { }

        public RdfInputSet( FileInfo fileInfo, string fileFormat, string fileHash )
        {
            FileInfo = fileInfo;
            FileFormat = fileFormat;
            FileHash = fileHash;
        }

        public RdfInputSet CloneSet()
        {
            var newSet = new RdfInputSet( this.FileInfo, this.FileFormat, this.FileHash );

            // Each parameter gets a fresh ParameterTemplate rebuilt from FullName and DefaultType
            // and a cloned value; each curve clone then joins newSet through the OriginalCurve
            // constructor, while processed curves stay shared.
            foreach ( var template in this.Parameters.Templates )
            {
                newSet.Parameters.Add( new Parameter( new ParameterTemplate( template.FullName,
                                                                             template.DefaultType ),
                                                      this.Parameters.Get( template ).ValueClone ) );
            }

            this.ForEach( r => r.Clone( newSet ) );
            return newSet;
        }
    }
}
