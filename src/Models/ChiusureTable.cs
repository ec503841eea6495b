/*
 * Maps the keyed row identified by cccodazi and cccodice, with descriptive strings, amounts,
 * counts and flags. Chiusure reads a subset of these columns. There ccrapabi and ccrapobb are
 * non-nullable int, while here they are int?, so only this class accepts NULL for them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
  public class ChiusureTable
  {

    /// <summary>
    /// cccodazi and cccodice carry [Key] together. The same cccodice may appear under different
    /// cccodazi values.
    /// </summary>
    [Key]
    public string cccodazi { get; set; }//varchar(5, 0)
    [Key]
    public string cccodice { get; set; }//varchar(15, 0)
    public string ccdescr { get; set; }//varchar(30, 0)
    public string ccflfatt { get; set; }//varchar(1, 0)
    public string ccflrep { get; set; }//varchar(1, 0)
    public string ccdessup { get; set; }//varchar(65, 0)
    public string cctipcod { get; set; }//varchar(1, 0)
    public string ccgruppo { get; set; }//varchar(10, 0)

    /// <summary>
    /// Both amounts are decimal(18, 4): four decimals, up to 99999999999999.9999.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? ccimpint { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? ccimpman { get; set; }//decimal(18, 4)

    public string ccserint { get; set; }//varchar(15, 0)
    public string ccserman { get; set; }//varchar(15, 0)

    /// <summary>
    /// decimal(4, 1) holds one decimal and at most 999.9, and corecom below uses the same type.
    /// </summary>
    [Column(TypeName = "decimal(4, 1)")]
    public decimal? ccnumore { get; set; }//decimal(4, 1)
    /// <summary>
    /// ccperman is decimal(6, 2), at most 9999.99.
    /// </summary>
    [Column(TypeName = "decimal(6, 2)")]
    public decimal? ccperman { get; set; }//decimal(6, 2)

    [Column(TypeName = "decimal(4, 1)")]
    public decimal? corecom { get; set; }//decimal(4, 1)
    public DateTime? codtobso { get; set; }//datetime(23, 3)

    public int? ccrapabi { get; set; }//int(4, 0)
    public int? ccrapobb { get; set; }//int(4, 0)
    public string ccriapre { get; set; }//varchar(1, 0)
    public string ccchiint { get; set; }//char(1)
  }
}
