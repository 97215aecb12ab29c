namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
	using System.Collections.Generic;
	using Telvimex.LabCore.Diagnostics;



	/// <summary>
	/// Always in danger to be called corrupt due to its simple implementation and naive locking approach.
	/// </summary>
	/// <typeparam name="T">Some reference type. Much more useful when referring to immutable instances.</typeparam>
	internal class ObjectReferenceCounter<T> where T: class
	{
		/// <summary>
		/// Maps each item to its reference count. An item is removed at zero, so every stored count
		/// is at least 1.
		/// </summary>
		private readonly Dictionary<T, int> dict = new Dictionary<T, int>();



		public void Add(T item)
		{
			Guard.ArgumentIsNotNull(item, () => item);

			int count;

			lock(this.dict)
			{
				if(this.dict.TryGetValue(item, out count))
				{
					this.dict[item] = (count + 1);
				}
				else
				{
					this.dict.Add(item, 1);
				}
			}
		}



		public bool IsTracked(T item)
		{
			Guard.ArgumentIsNotNull(item, () => item);

			int count;

			lock(this.dict)
			{
				return this.dict.TryGetValue(item, out count);
			}
		}



		/// <summary>
		/// Returns true only when this call removed the last reference. Removing an untracked item
		/// does nothing and returns false.
		/// </summary>
		public bool Remove(T item)
		{
			Guard.ArgumentIsNotNull(item, () => item);

			lock(this.dict)
			{
				var isLastReference = false;

				int count;
				if(this.dict.TryGetValue(item, out count))
				{
					if(count == 1)
					{
						this.dict.Remove(item);
						isLastReference = true;
					}
					else
					{
						this.dict[item] = count - 1;
					}
				}

				return isLastReference;
			}
		}
	}
}
