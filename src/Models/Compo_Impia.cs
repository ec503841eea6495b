/*
 * Describes component rows in three shapes. Compo_Impia is a keyless read shape that includes the
 * article texts ardesart and desc_sup. Compo_Impia_out is also keyless; it drops those two texts
 * and adds the err_ strings. Compo_Impia_Table is keyed on cocodimp, cocodazi and cprownum, and
 * names its last two strings pilotto and pimatric rather than lotto and matricola.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  [Keyless]
  public class Compo_Impia
  {
    public string cocodimp { get; set; }//varchar(20, 0)
    public string cocodazi { get; set; }//varchar(5, 0)
    public int? cprownum { get; set; }//int(4, 0)
    /// <summary>
    /// decimal(10, 6) keeps six decimals and at most 9999.999999. A quantity of 0.5 is held as
    /// 0.500000.
    /// </summary>
    [Column(TypeName = "decimal(10, 6)")]
    public decimal? coqtaart { get; set; }//decimal(10, 6)
    public string cocodart { get; set; }//varchar(20, 0)
    public string co__note { get; set; }//varchar(35, 0)

    public string lotto { get; set; }//varchar(15, 0)
    public string matricola { get; set; }
    public string ardesart { get; set; }//varchar(50, 0)
    public string desc_sup { get; set; }//varchar(65, 0)
  }

  /// <summary>
  /// Compo_Impia_out has the same key-free, untracked behaviour as Compo_Impia.
  /// </summary>
  [Keyless]
  public class Compo_Impia_out
  {

    public string cocodimp { get; set; }//varchar(20, 0)
    public string cocodazi { get; set; }//varchar(5, 0)
    public int? cprownum { get; set; }//int(4, 0)
    [Column(TypeName = "decimal(10, 6)")]
    public decimal? coqtaart { get; set; }//decimal(10, 6)
    public string cocodart { get; set; }//varchar(20, 0)
    public string co__note { get; set; }//varchar(35, 0)

    public string lotto { get; set; }//varchar(15, 0)
    public string matricola { get; set; }

    public string err_title { get; set; }
    public string err_detail { get; set; }
    public string err_status_code { get; set; }
  }

  public class Compo_Impia_Table
  {
    [Key]
    public string cocodimp { get; set; }//varchar(20, 0)
    [Key]
    public string cocodazi { get; set; }//varchar(5, 0)
    /// <summary>
    /// cprownum completes the three-part key, so one cocodimp and cocodazi pair can have several
    /// rows that differ only in cprownum. Its type allows null, but as part of the key it must hold
    /// a value for any tracked row.
    /// </summary>
    [Key]
    public int? cprownum { get; set; }//int(4, 0)
    [Column(TypeName = "decimal(10, 6)")]
    public decimal? coqtaart { get; set; }//decimal(10, 6)
    public string cocodart { get; set; }//varchar(20, 0)
    public string co__note { get; set; }//varchar(35, 0)

    /// <summary>
    /// pilotto and pimatric do not share names with lotto and matricola, so copying by property
    /// name will not carry values between this class and the other two.
    /// </summary>
    public string pilotto { get; set; }//varchar(15, 0)
    public string pimatric { get; set; }
  }
}
