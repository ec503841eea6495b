using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  /// <summary>
  /// Keyless closure-code read model.
  /// </summary>
  [Keyless]
  public class Chiusure
  {
    public string cccodice { get; set; }//varchar(15, 0)
    public string ccdescr { get; set; }//varchar(30, 0)
    /// <summary>
    /// These fields are non-nullable ints, so a NULL in the result throws on read.
    /// </summary>
    public int ccrapabi { get; set; }//int(4, 0)
    public int ccrapobb { get; set; }//int(4, 0)
    public string ccchiint { get; set; }//char(1)
    public string cccodazi { get; set; }//varchar(5, 0)    
    public string ccdessup { get; set; }//varchar(65, 0)

    /// <summary>
    /// A List&lt;string&gt; has no column mapping. It is filled after the query and excluded
    /// from the EF model.
    /// </summary>
    [NotMapped]
    public List<string> tipologieMan { get; set; }

  }
}
