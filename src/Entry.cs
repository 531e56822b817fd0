using System;

namespace SUP
{
   /// <summary>
   /// Holds the bytes of one Item: one row of Item.Size bytes for each occurance. A Part fills
   /// (Size + 7) / 8 bytes of each row, starting at its byte Offset.
   /// </summary>
   public class Entry
   {
      private Item item;

      // [occurance, byte]
      private Byte[,] data;

      /// <summary>
      /// Creates a zero-filled entry shaped by the item.
      /// </summary>
      /// <param name="item">The item that defines the structure.</param>
      public Entry(Item item)
      {
         this.item = item;
         data = new Byte[item.Occurances, item.Size];
      }

      /// <summary>
      /// Writes the given bytes of a part into one occurance; no more than the part holds.
      /// </summary>
      /// <returns>False for an unknown part or occurance.</returns>
      public bool UpdatePartValue(String part, Int32 occurance, Byte[] newData)
      {
         if (!item.Parts.ContainsKey(part) || occurance < 0 || occurance >= item.Occurances)
         {
            return false;
         }

         Part p = item.Parts[part];
         int length = Math.Min(newData.Length, (p.Size + 7) / 8);

         for (int i = 0; i < length; i++)
         {
            data[occurance, p.Offset + i] = newData[i];
         }

         return true;
      }

      /// <summary>
      /// Copies a part's bytes of one occurance into the caller's buffer, as many as fit.
      /// </summary>
      /// <returns>False for an unknown part or occurance.</returns>
      public bool GetPartValue(String part, Int32 occurance, ref Byte[] partData)
      {
         if (!item.Parts.ContainsKey(part) || occurance < 0 || occurance >= item.Occurances)
         {
            return false;
         }

         Part p = item.Parts[part];
         int length = Math.Min(partData.Length, (p.Size + 7) / 8);

         for (int i = 0; i < length; i++)
         {
            partData[i] = data[occurance, p.Offset + i];
         }

         return true;
      }

      /// <summary>
      /// Replaces all the bytes; only an array of the item's shape is taken.
      /// </summary>
      public bool UpdateData(Byte[,] newData)
      {
         if (newData == null || newData.GetLength(0) != item.Occurances ||
             newData.GetLength(1) != item.Size)
         {
            return false;
         }

         data = (Byte[,])newData.Clone();
         return true;
      }

      /// <summary>
      /// Returns a copy of all the bytes.
      /// </summary>
      public Byte[,] GetData()
      {
         return (Byte[,])data.Clone();
      }

      /// <summary>
      /// The item that defines the structure of this entry.
      /// </summary>
      public Item GetItem()
      {
         return item;
      }

      /// <summary>
      /// Sets every byte to zero.
      /// </summary>
      public void ClearData()
      {
         Array.Clear(data, 0, data.Length);
      }
   }
}
