/*
 * Base class giving models a shallow Clone; reference members stay shared.
 */
namespace ProfiCash.Models
{
	public abstract class Model : Interfaces.Models.Base.IModel
	{
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
