/*
 * Holds one row of the bullet table as typed properties and fills them from a raw row of
 * column-name-to-string values. SetData takes the row's key as id and converts each known column
 * it finds. A column absent from the row leaves its property untouched, so the property keeps its
 * default or any earlier value.
 */
using System;
using System.Collections.Generic;

namespace Mango.GameData
{
	public class BulletData:GameData<BulletData>
	{
		public static  readonly string fileName = "bullet";
		public  int speed 
		{
		  get;
		  protected set;
		}

		public  Dictionary <int,int> disappearFx 
		{
		  get;
		  protected set;
		}

		public  Dictionary <int,int> disappearFxDuration 
		{
		  get;
		  protected set;
		}

		public  int readyDistance 
		{
		  get;
		  protected set;
		}

		public  int bulletSound 
		{
		  get;
		  protected set;
		}

		public  int motionType 
		{
		  get;
		  protected set;
		}

		public  int motionValue 
		{
		  get;
		  protected set;
		}

		public  string trajectory 
		{
		  get;
		  protected set;
		}

		public override void SetData(KeyValuePair<int,Dictionary<string, string>> _item)
		{
			id = _item.Key;
			Dictionary <string, string> itemValue = _item.Value;
			// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException
			// past the int range. Neither is caught here, so one bad cell stops the rest of the
			// row from being read.
			if (itemValue.ContainsKey("speed"))
			{
				var _v  = itemValue["speed"];
				speed = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("disappearFx"))
			{
				var _v  = itemValue["disappearFx"];
				// The text is passed to Utils.ParseMap with ':' and ',', and the result to
				// Utils.ConvertValueDictionary typed int to int.
				disappearFx = Utils.ConvertValueDictionary<int,int>(Utils.ParseMap(_v, ':', ','));
			} 	
			if (itemValue.ContainsKey("disappearFxDuration"))
			{
				var _v  = itemValue["disappearFxDuration"];
				disappearFxDuration = Utils.ConvertValueDictionary<int,int>(Utils.ParseMap(_v, ':', ','));
			} 	
			if (itemValue.ContainsKey("readyDistance"))
			{
				var _v  = itemValue["readyDistance"];
				readyDistance = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("bulletSound"))
			{
				var _v  = itemValue["bulletSound"];
				bulletSound = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("motionType"))
			{
				var _v  = itemValue["motionType"];
				motionType = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("motionValue"))
			{
				var _v  = itemValue["motionValue"];
				motionValue = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("trajectory"))
			{
				var _v  = itemValue["trajectory"];
				// The trajectory text is stored as given, without any conversion.
				trajectory = _v;
			} 	
		}
	}
}
