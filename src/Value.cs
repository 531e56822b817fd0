using System;

namespace SUP
{
   /// <summary>
   /// Value is contained in a Part structure, and holds a single
   /// 'value' and description for that MAIN value.
   /// </summary>
   public class Value
   {
      // Description of the MAIN value
      string name;

      // Minimum occurance this value appears
      Int32 minOcc;

      // Maximum occurance this value appears
      Int32 maxOcc;

      /// <summary>
      /// The name of this part value.
      /// </summary>
      public string Name
      {
         get
         {
            return name;
         }
      }

      /// <summary>
      /// The minimum occurance that this part value appears.
      /// </summary>
      public Int32 MinimumOccurance
      {
         get
         {
            return minOcc;
         }
      }

      /// <summary>
      /// The maximum occurance that this part value appears.
      /// </summary>
      public Int32 MaximumOccurance
      {
         get
         {
            return maxOcc;
         }
      }

      /// <summary>
      /// The constructor for the Value class.
      /// </summary>
      /// <param name="name">The name of this part value.</param>
      public Value(string name)
      {
         this.name = name;
         // -1 for both means no occurrence range has been set.
         minOcc = -1;
         maxOcc = -1;
      }

      /// <summary>
      /// Adds a maximum and minimum occurance range for this part value.
      /// </summary>
      /// <param name="minOccurance">The minimum occurance.</param>
      /// <param name="maxOccurance">The maximum occurance.</param>
      public void AddOccRange(Int32 minOccurance, Int32 maxOccurance)
      {
         // Add the values
         minOcc = minOccurance;
         // Stored as given, with no check of the order of the two bounds.
         maxOcc = maxOccurance;
      }
   }
}
