/*
 * Holds one drop-table row with integer model, type and effect columns. SetData sets id from the
 * row key and converts each column present with Convert.ToInt32, leaving absent ones at their
 * current value and throwing on non-numeric text.
 */
using System;
using System.Collections.Generic;

namespace Mango.GameData
{
	public class DropData:GameData<DropData>
	{
		public static  readonly string fileName = "drop";
		public  int model 
		{
		  get;
		  protected set;
		}

		public  int type 
		{
		  get;
		  protected set;
		}

		public  int effect 
		{
		  get;
		  protected set;
		}

		public override void SetData(KeyValuePair<int,Dictionary<string, string>> _item)
		{
			id = _item.Key;
			Dictionary <string, string> itemValue = _item.Value;
			if (itemValue.ContainsKey("model"))
			{
				var _v  = itemValue["model"];
				model = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("type"))
			{
				var _v  = itemValue["type"];
				type = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("effect"))
			{
				var _v  = itemValue["effect"];
				effect = System.Convert.ToInt32(_v);
			} 	
		}
	}
}
