/*
 * Holds a printer's names, description and server details, and builds a display Identifier from
 * Name and Description.
 */
namespace ProfiCash.Models
{
  using System;


  public class PrinterItem
  {
    public String Name { get; set; }
    public String FullName { get; set; }

    public String Identifier
    {
      get
      {
        // Name "P1" with Description "Front" gives "P1 - Front"; a null or empty Description gives
        // Name alone.
        if (!String.IsNullOrEmpty(this.Description))
          return this.Name + " - " + this.Description;
        else
          return this.Name;
      }
    }

    public String Description { get; set; }
    public Boolean? IsServerPrinter { get; set; }
    public String ServerName { get; set; }
  }
}
