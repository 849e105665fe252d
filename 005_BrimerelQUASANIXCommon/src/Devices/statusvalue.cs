/*
 * StatusValue holds one device status reading (an index, a boxed value and a DeviceStatusType) and
 * turns it into display text. The String property and ToString(format) check in the same order:
 * the Non_Existing_Device type first, then two float sentinel values, then the value itself.
 * String lets a stored override text win over the value, while ToString(format) formats only uint,
 * int and float values.
 */
using System;
using System.Runtime.Serialization;
namespace Brimerel.QUASANIX.Common.Devices
{
  /// <summary>
  /// Data structure for device status
  /// </summary>
  [Serializable]
  [DataContract]
  public class StatusValue
  {
      /// <summary>
      /// Index within container (e.g. array)
      /// </summary>
      [DataMember]
      public int index;
      /// <summary>
      /// Value 
      /// </summary>
      [DataMember]
      public object value;	
			
      /// <summary> 
      /// Data type
      /// </summary>
      [DataMember]
      public DeviceStatusType type;						
  		  
      /// <summary>
      /// Set only through the String setter; when non-empty it overrides the text derived from
      /// value.
      /// </summary>
      private string _stringValue = string.Empty;
  		
      /// <summary>
      /// Default ctor
      /// </summary>
      public StatusValue()
      {
      }

      /// <summary>
      /// Copy ctor
      /// </summary>
      /// <param name="status"></param>
      public StatusValue(StatusValue status)
      {
          // A null source leaves the defaults: index 0, value null, the default type and an empty
          // override text.
          if (status != null)
          {
              value = status.value;
              type = status.type;
              index = status.index;
              _stringValue = status._stringValue;
          }
      }

      /// <summary>
      /// String value
      /// </summary>
      [DataMember]
      public string String
      {
          get
          {
              if (type == DeviceStatusType.Non_Existing_Device)
                  return "Non-Existing Device";

              // The type check runs before this, so an override text never hides a
              // Non_Existing_Device type.
              if (!string.IsNullOrEmpty(_stringValue))
                {
                    return _stringValue;
                }

                if (value != null)
                {
                    // Only an exact float type matches, so a boxed double of -100000 is not
                    // treated as a sentinel and prints as a number.
                    if (value.GetType() == typeof(float))
                    {
                        if ((float)value == -100000.0f)
                        {
                            return "Non-Existing Device";
                        }
                        if ((float)value == -200000.0f)
                        {
                            return "Invalid Device Address";
                        }
                    }

                    return value.ToString();
                }

                return "Unknown value";
          }
          // Assigning null or an empty string clears the override, so the getter falls back to
          // value.
          set { _stringValue = value; }
      }

	/// <summary>
	/// Unlike String, this ignores the _stringValue override.
	/// </summary>
	public string ToString( string format )
	{
		string strResult = "Unknown value";
		if( type == DeviceStatusType.Non_Existing_Device )
		{
			strResult = "Non-Existing Device";
		}
		else
		{
			if( null != value )
			{
				if( value.GetType() == typeof( float ) )
				{
					if( ( float )value == -100000.0f )
					{
						return "Non-Existing Device";
					}
					else if ( ( float )value == -200000.0f )
					{
						return "Invalid Device Address";
					}
				}
				// A non-null value of any other type, such as double or string, leaves the result
				// as "Unknown value".
				Type typevalue = value.GetType();
				if( typevalue == typeof( uint ) )
				{
					strResult = ( ( uint )value ).ToString( format );
				}
				else if ( typevalue == typeof( int ) )
				{
					strResult = ( ( int )value ).ToString( format );
				}
				else if( typevalue == typeof( float ) )
				{
					strResult = ( ( float )value ).ToString( format );
				}
			}
		}
		return strResult;
	}

  }
}
