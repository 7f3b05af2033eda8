/*
 * Holds one camera-animation row read by SetData: per-axis swing, rate, rate change, direction and
 * offset values, plus rotation counterparts. UpdateSpeed turns the x, y and z swing and rate
 * values into signed speeds for a time step and writes them back through its ref arguments. Unlike
 * the other tables, every property here has a public setter, so callers can change values after
 * loading.
 */
using System;
using System.Collections.Generic;

namespace Mango.GameData
{
	public class CameraAnimData:GameData<CameraAnimData>
	{
		public static  readonly string fileName = "camera_anim";
		public  float xSwing 
		{
		  get;
		  set;
		}

		public  float xRate 
		{
		  get;
		  set;
		}

		public  float ySwing 
		{
		  get;
		  set;
		}

		public  float yRate 
		{
		  get;
		  set;
		}

		public  float zSwing 
		{
		  get;
		  set;
		}

		public  float zRate 
		{
		  get;
		  set;
		}

		public  int xDir 
		{
		  get;
		  set;
		}

		public  int yDir 
		{
		  get;
		  set;
		}

		public  int zDir 
		{
		  get;
		  set;
		}

		public  float xRateA 
		{
		  get;
		  set;
		}

		public  float yRateA 
		{
		  get;
		  set;
		}

		public  float zRateA 
		{
		  get;
		  set;
		}

		public  float xRotationSwing 
		{
		  get;
		  set;
		}

		public  float yRotationSwing 
		{
		  get;
		  set;
		}

		public  float xRotationRate 
		{
		  get;
		  set;
		}

		public  float yRotationRate 
		{
		  get;
		  set;
		}

		public  int xRotationDir 
		{
		  get;
		  set;
		}

		public  int yRotationDir 
		{
		  get;
		  set;
		}

		public  float xOffset 
		{
		  get;
		  set;
		}

		public  float yOffset 
		{
		  get;
		  set;
		}

		public  float zOffset 
		{
		  get;
		  set;
		}

		public  float xRotationOffset 
		{
		  get;
		  set;
		}

		public  float yRotationOffset 
		{
		  get;
		  set;
		}

		/// <summary>
		/// Public speed fields. UpdateSpeed's ref parameters have the same names and hide these
		/// fields inside the method, so the fields change only when a caller passes them as the
		/// arguments.
		/// </summary>
		public float xSpeed;
		public float ySpeed;
		public float zSpeed;

		/// <summary>
		/// Each speed's magnitude is (rate + dt * rateA) * 4 * swing, and its sign comes from the
		/// value passed in: a positive input stays positive, while zero or negative becomes
		/// negative. Example: xRate 1, xRateA 0.5, dt 2 and xSwing 0.25 give (1 + 1) * 4 * 0.25 =
		/// 2, so an incoming xSpeed of 3 becomes 2 and an incoming 0 becomes -2.
		/// </summary>
		public void UpdateSpeed(ref float xSpeed, ref float ySpeed, ref float zSpeed, float dt)
		{
			float xSpeedAbs = ((this.xRate + dt * this.xRateA) * 4f * this.xSwing);
			float ySpeedAbs = ((this.yRate + dt * this.yRateA) * 4f * this.ySwing);
			float zSpeedAbs = ((this.zRate + dt * this.zRateA) * 4f * this.zSwing);
			// Zero falls into the else branch, so a speed that starts at exactly 0 comes out
			// negative.
			if (xSpeed > 0f)
			{
				xSpeed = xSpeedAbs;
			}
			else
			{
				xSpeed = -xSpeedAbs;
			}
			if (ySpeed > 0f)
			{
				ySpeed = ySpeedAbs;
			}
			else
			{
				ySpeed = -ySpeedAbs;
			}
			if (zSpeed > 0f)
			{
				zSpeed = zSpeedAbs;
			}
			else
			{
				zSpeed = -zSpeedAbs;
			}
		}


		/// <summary>
		/// Only columns present in the row are assigned. Convert.ToSingle parses with the current
		/// culture, so the table's decimal separator must match it. Bad or out-of-range text throws
		/// uncaught and stops the rest of the row.
		/// </summary>
		public override void SetData(KeyValuePair<int,Dictionary<string, string>> _item)
		{
			id = _item.Key;
			Dictionary <string, string> itemValue = _item.Value;
			if (itemValue.ContainsKey("xSwing"))
			{
				var _v  = itemValue["xSwing"];
				xSwing = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("xRate"))
			{
				var _v  = itemValue["xRate"];
				xRate = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("ySwing"))
			{
				var _v  = itemValue["ySwing"];
				ySwing = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yRate"))
			{
				var _v  = itemValue["yRate"];
				yRate = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("zSwing"))
			{
				var _v  = itemValue["zSwing"];
				zSwing = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("zRate"))
			{
				var _v  = itemValue["zRate"];
				zRate = System.Convert.ToSingle(_v);
			} 	
			// Direction columns are integers, unlike the float swing and rate columns, so a
			// fractional cell such as 1.5 throws here.
			if (itemValue.ContainsKey("xDir"))
			{
				var _v  = itemValue["xDir"];
				xDir = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("yDir"))
			{
				var _v  = itemValue["yDir"];
				yDir = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("zDir"))
			{
				var _v  = itemValue["zDir"];
				zDir = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("xRateA"))
			{
				var _v  = itemValue["xRateA"];
				xRateA = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yRateA"))
			{
				var _v  = itemValue["yRateA"];
				yRateA = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("zRateA"))
			{
				var _v  = itemValue["zRateA"];
				zRateA = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("xRotationSwing"))
			{
				var _v  = itemValue["xRotationSwing"];
				xRotationSwing = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yRotationSwing"))
			{
				var _v  = itemValue["yRotationSwing"];
				yRotationSwing = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("xRotationRate"))
			{
				var _v  = itemValue["xRotationRate"];
				xRotationRate = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yRotationRate"))
			{
				var _v  = itemValue["yRotationRate"];
				yRotationRate = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("xRotationDir"))
			{
				var _v  = itemValue["xRotationDir"];
				xRotationDir = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("yRotationDir"))
			{
				var _v  = itemValue["yRotationDir"];
				yRotationDir = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("xOffset"))
			{
				var _v  = itemValue["xOffset"];
				xOffset = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yOffset"))
			{
				var _v  = itemValue["yOffset"];
				yOffset = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("zOffset"))
			{
				var _v  = itemValue["zOffset"];
				zOffset = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("xRotationOffset"))
			{
				var _v  = itemValue["xRotationOffset"];
				xRotationOffset = System.Convert.ToSingle(_v);
			} 	
			if (itemValue.ContainsKey("yRotationOffset"))
			{
				var _v  = itemValue["yRotationOffset"];
				yRotationOffset = System.Convert.ToSingle(_v);
			} 	
		}
	}
}
