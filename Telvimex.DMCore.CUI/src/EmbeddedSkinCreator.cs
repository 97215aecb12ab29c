/*
 * Registers a DevExpress skin whose XML and images are read from this assembly's embedded
 * resources. Load creates the ResourceManager that the image loader reads from afterwards, so it
 * must run before any image is requested. Clone keeps the same resource names under a new skin
 * name.
 */
using System;
using System.Drawing;
using System.Resources;
using DevExpress.Skins;
using DevExpress.Skins.Info;

namespace Telvimex.DMCore.CUI
{
	// registers a skin, loading it from the supplied embedded resources
	internal class EmbeddedSkinCreator : SkinCreator, ISkinImageLoader
	{
		private ResourceManager	resourceManager;
		private string			skinDataName;
		private string			resourceIdentifier;

		public EmbeddedSkinCreator( string skinName, string skinDataName, string resourceIdentifier ) : base( skinName )
		{
			this.skinDataName = skinDataName;
			this.resourceIdentifier = resourceIdentifier;
		}
		// clone the object
		public override SkinCreator Clone( string skinName )
		{
			return new EmbeddedSkinCreator( skinName, this.skinDataName, this.resourceIdentifier );
		}
		// load the skin from the embedded resources
		public override void Load()
		{
			base.SetLoaded();
			this.resourceManager = new ResourceManager( this.skinDataName, GetType().Assembly );
			// The skin XML is a string resource named from the identifier plus ".skin.xml".
			string data = this.resourceManager.GetString( this.resourceIdentifier + ".skin.xml" );
			SkinXmlLoader	loader = new SkinXmlLoader( this );
			loader.LoadAllSkinsFromText( data, base.SkinName );
		}

		#region ISkinImageLoader Member

		Image ISkinImageLoader.Load( SkinImage image, string imageName )
		{
			// For example, "Button\Normal.png" under identifier "x" is looked up as
			// "x.button.normal.png".
			imageName = imageName.ToLower().Replace( @"\", "." );
			return (Image)this.resourceManager.GetObject( string.Format( "{0}.{1}", this.resourceIdentifier, imageName ) );
		}
		#endregion
	}
}
