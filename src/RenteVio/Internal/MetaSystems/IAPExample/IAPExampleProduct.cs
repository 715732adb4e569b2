using System.Runtime.InteropServices;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems.IAPExample
{
	/// <summary>
	/// Implementation sample of a StoreProductData
	/// </summary>
	public class IAPExampleProduct : StoreProductData
	{
		/// <summary>
		/// Intentionally empty; applying this sample product changes nothing, and source is
		/// ignored.
		/// </summary>
		public override void Apply([Optional] object source)
		{

		}
	}
}
