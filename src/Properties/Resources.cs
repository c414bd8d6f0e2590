using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace DalvaRen.Properties
{
	/// <summary>
	/// Strongly typed access to the DalvaRen.Properties.Resources resources.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager _resMgr ;
	
		private static CultureInfo _resCulture;
	
		internal Resources()
		{}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				// The manager is created on first access and then reused.
				if ((_resMgr == null))
				{
					ResourceManager temp =
						new ResourceManager("DalvaRen.Properties.Resources", typeof(Resources).Assembly);
					_resMgr = temp;
				}
				return _resMgr;
			}
		}
		///<summary>
		///          Overrides the current threads CurrentCulture property for all
		///          resource lookups using this strongly typed resource class.
		///        </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[SuppressMessage("Microsoft.Performance", "CA1811")]
		public static CultureInfo Culture
		{
			get
			{
				return _resCulture;
			}
			set
			{
				// Stored only; the shown code does not read it.
				_resCulture = value;
			}
		}
	}
}
