/*
 * Holds three shapes around the la* record. Commessa is a keyless read row that puts la* fields
 * beside an* and im* address fields and analysis strings. CommessaDesc is keyed on laserial and
 * latiplav. Commessa_out is a plain class using cn* names instead of la* and adding the three err_
 * strings. Because the names differ, nothing that matches properties by name links Commessa to
 * Commessa_out.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  /// <summary>
  /// [Keyless] makes Commessa results read-only, untracked objects.
  /// </summary>
  [Keyless]
  public class Commessa
  {
    public string laserial { get; set; }//varchar(10, 0)
    public string lacodcom { get; set; }//varchar(30, 0)
    public string ladeslav { get; set; }//varchar(50, 0)
    public DateTime? ladatchi { get; set; }//datetime(23, 3)
    public string latipcli { get; set; }//varchar(1, 0)
    public string lacodcli { get; set; }//varchar(20, 0)
    public string andescri { get; set; }//varchar(50, 0)
    public string imcodimp { get; set; }//varchar(20, 0)
    public string imindiri1 { get; set; }//varchar(50, 0)
    public string imindiri2 { get; set; }//varchar(50, 0)
    /// <summary>
    /// imindiri3 is numeric here as in the other address shapes, so the query must return an
    /// integer or NULL.
    /// </summary>
    public int? imindiri3 { get; set; }//int(4, 0)
    public string imindiri4 { get; set; }//varchar(10, 0)
    public string imindiri5 { get; set; }//varchar(30, 0)
    public string imlocali { get; set; }//varchar(50, 0)
    public string imcodcap { get; set; }//varchar(12, 0)
    public string improvin { get; set; }//varchar(2, 0)
    public string averagent { get; set; }
    public string analisiContrattoDescr { get; set; }
    public string analisisDescrizione { get; set; }
    /// <summary>
    /// lacodcat has no [Column] type name, so this class leaves its precision and scale unset,
    /// unlike the decimals in the other models.
    /// </summary>
    public decimal? lacodcat { get; set; }
    public string rescodcon { get; set; }
    public string analisiIsTipo { get; set; }
    /// <summary>
    /// latecass is a non-nullable decimal. A NULL in the query result cannot be read into it, and
    /// an object built in code starts with 0.
    /// </summary>
    public decimal latecass { get; set; }
  }

  public class CommessaDesc
  {
    /// <summary>
    /// laserial and latiplav are both [Key], so one laserial can appear once for each latiplav
    /// value.
    /// </summary>
    [Key]
    public string laserial { get; set; }//varchar(10, 0)
    [Key]
    public string latiplav { get; set; }
    public string lacodcen { get; set; }
    public string lacodcom { get; set; }
  }

  /// <summary>
  /// Commessa_out has no EF attributes. Its properties are plain data with no key and no store
  /// types.
  /// </summary>
  public class Commessa_out
  {
    public string cncodcan { get; set; }//varchar(15, 0)
    public string cndescan { get; set; }//varchar(30, 0)
    public DateTime? cndatfin { get; set; }//datetime(23, 3)

    public string cntipcon { get; set; }//varchar(1, 0)
    public string cncodcon { get; set; }//varchar(15, 0)
    public string andescri { get; set; }//varchar(50, 0)
    public string imcodimp { get; set; }//varchar(20, 0)
    public string imindiri1 { get; set; }//varchar(50, 0)
    public string imindiri2 { get; set; }//varchar(50, 0)
    public int? imindiri3 { get; set; }//int(4, 0)
    public string imindiri4 { get; set; }//varchar(10, 0)
    public string imindiri5 { get; set; }//varchar(30, 0)
    public string imlocali { get; set; }//varchar(50, 0)
    public string imcodcap { get; set; }//varchar(12, 0)
    public string improvin { get; set; }//varchar(2, 0)
    /// <summary>
    /// itemList is a single string, not a list, so several items must be packed into text.
    /// </summary>
    public string itemList { get; set; }//varchar(30, 0)

    /// <summary>
    /// The err_ strings match the other out classes. err_status_code is text.
    /// </summary>
    public string err_title { get; set; }
    public string err_detail { get; set; }
    public string err_status_code { get; set; }
  }
}
