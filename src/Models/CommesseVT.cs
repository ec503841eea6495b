/*
 * Defines the keyless read shape CommesseVT and the keyed CommesseVT_Table. Every property of the
 * table class appears in CommesseVT with the same name and type, so a table row fills that part of
 * the read shape by name. The read shape adds andescri, the im* address fields and the analysis
 * strings that the table class lacks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  /// <summary>
  /// Being keyless, CommesseVT rows are never tracked, so edits to them are not saved.
  /// </summary>
  [Keyless]
  public class CommesseVT
  {
    public string laserial { get; set; }//varchar(10, 0)
    public string lacodazi { get; set; }//varchar(5, 0)
    public string lacodcom { get; set; }//varchar(30, 0)
    public string ladeslav { get; set; }//varchar(50, 0)
    public DateTime? ladatchi { get; set; }//datetime(23, 3)
    public string latipcli { get; set; }//varchar(1, 0)
    public string lacodcli { get; set; }//varchar(20, 0)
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

    public string lacodimp { get; set; }//varchar(20, 0)
    public string lacomgen { get; set; }//char(1)
    public string averagent { get; set; }
    public string analisiContrattoDescr { get; set; }
    /// <summary>
    /// lacodcat is a nullable decimal with no [Column] type name, so no precision is fixed here.
    /// </summary>
    public decimal? lacodcat { get; set; }
    public string rescodcon { get; set; }
    public string analisiIsTipo { get; set; }
  }

  /// <summary>
  /// The table class holds only la* columns, keyed on laserial and lacodazi together. The same
  /// laserial may repeat under another lacodazi.
  /// </summary>
  public class CommesseVT_Table
  {
    [Key]
    public string laserial { get; set; }//varchar(10, 0)
    [Key]
    public string lacodazi { get; set; }//varchar(5, 0)
    public string lacodcom { get; set; }//varchar(30, 0)
    public string ladeslav { get; set; }//varchar(50, 0)
    public DateTime? ladatchi { get; set; }//datetime(23, 3)
    public string latipcli { get; set; }//varchar(1, 0)
    public string lacodcli { get; set; }//varchar(20, 0)
    public string lacodimp { get; set; }//varchar(20, 0)
    /// <summary>
    /// lacomgen is char(1) in the note but a plain string here, with no attribute limiting its
    /// length.
    /// </summary>
    public string lacomgen { get; set; }//char(1)
  }


}
