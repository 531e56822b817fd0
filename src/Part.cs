using System;
using System.Collections.Generic;

namespace SUP
{
   /// <summary>
   /// Part class: each instance of this class describes a section of data
   /// contained in an Item structure.
   /// </summary>
   public class Part
   {
      // Offset in bytes from the beginning of the data structure
      // for this particular Item
      private Int32 offset;

      // Size of this part in bits
      private Int32 size;

      // The default value for this part
      string defVal;

      // Type of this particular part
      private string type;

      // The values stored for this part as MAIN
      // Key == MAIN value (raw) and its name
      private Dictionary<Int32, Value> values;

      // Minimum value in dec (only relavent for certain parts)
      private Int32 min;

      // Maximum value in dec (only relevant for certain parts)
      private Int32 max;

      /// <summary>
      /// Offset in bytes from the beginning of the data structure
      /// for this particular Item.
      /// </summary>
      public Int32 Offset
      {
         // The byte offset of the part inside one occurrence of its item.
         set
         {
            offset = value;
         }
         get
         {
            return offset;
         }
      }

      /// <summary>
      /// The size of this part in bits.
      /// </summary>
      public Int32 Size
      {
         // Bits, not bytes; byte buffers for this part are (Size + 7) / 8 long.
         get
         {
            return size;
         }
         set
         {
            size = value;
         }
      }

      /// <summary>
      /// Type of this particular part.
      /// </summary>
      public string Type
      {
         get
         {
            return type;
         }
         set
         {
            type = value;
         }
      }

      /// <summary>
      /// Returns the Dictionary where each entry is a MAIN value in decimal
      /// and its corresponding name.
      /// </summary>
      public Dictionary<Int32, Value> Values
      {
         // Maps each raw value to its name. An empty dictionary means the part has no named
         // values.
         get
         {
            return values;
         }
      }

      /// <summary>
      /// Returns the minimum value in decimal.
      /// </summary>
      public Int32 Minimum
      {
         // -1 means no range has been set.
         get
         {
            return min;
         }
      }

      /// <summary>
      /// Returns the maximum value in decimal.
      /// </summary>
      public Int32 Maximum
      {
         get
         {
            return max;
         }
      }

      /// <summary>
      /// Returns the default value in MAIN value format, converted into a
      /// string according to the type.
      /// </summary>
      public string DefaultValue
      {
         // An empty string means no default; InitializeDatabase then leaves the part zero-filled.
         get
         {
            return defVal;
         }
      }

      /// <summary>
      /// The constructor for the Part class.
      /// </summary>
      /// <param name="offset">The byte offset of this part from the base of
      /// its parent Item.</param>
      /// <param name="size">The size of this part in bits.</param>
      /// <param name="type">The type of this part.</param>
      public Part(Int32 offset, Int32 size, string type)
      {
         // Store values
         this.offset = offset;
         this.size = size;
         this.type = type;

         // Set defaults; min and max stay -1 until AddRange sets them.
         min = -1;
         max = -1;
         defVal = "";

         // AddValue throws if the same raw value is added twice.
         values = new Dictionary<Int32, Value>();
      }

      /// <summary>
      /// Adds a single value to the Dictionary of values for each MAIN.
      /// </summary>
      /// <param name="raw">The MAIN value associated with the Value (description) entry.</param>
      /// <param name="value">The Value object containing the description for this part.</param>
      public void AddValue(Int32 raw, Value value)
      {
         // Add it
         values.Add(raw, value);
      }

      /// <summary>
      /// Add a range to this Part (this should be done when it is created)
      /// </summary>
      /// <param name="minimum">minimum value used to check user's input.</param>
      /// <param name="maximum">maximum value used to check user's input.</param>
      public void AddRange(Int32 minimum, Int32 maximum)
      {
         // The range is stored as given; nothing checks that minimum is not above maximum.
         min = minimum;
         max = maximum;
      }

      /// <summary>
      /// Adds the default value to this part. 
      /// </summary>
      /// <param name="def">string containing the default value for this part.</param>
      public void AddDefaultValue(string def)
      {
         defVal = def;
      }
   }
}
