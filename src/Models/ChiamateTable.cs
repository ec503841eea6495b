/*
 * Maps the keyed call record, identified by the pair chcodazi and chserial. EF Core can therefore
 * track instances and write them back through SaveChanges. It holds only ch* columns plus cpccchk
 * and chrifiutata, and none of the address or cost fields that Chiamate reads. It adds chopins,
 * chtmanut, chdescr1, chdescr2, chcodcli and others that the keyless shape lacks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DalnoVia.Models
{
  public class ChiamateTable
  {

    /// <summary>
    /// chcodazi and chserial both carry [Key], so the pair identifies a row together. One context
    /// cannot track two instances with the same pair, and the same chserial may repeat under a
    /// different chcodazi.
    /// </summary>
    [Key]
    public string chcodazi { get; set; }
    [Key]
    public string chserial { get; set; }
    public string chcodese { get; set; }
    public string chtipo { get; set; }
    [Column(TypeName = "decimal(10, 0)")]
    public decimal? chnumero { get; set; }
    public DateTime? chdata { get; set; }
    public int? chora { get; set; }
    public int? chmin { get; set; }
    public int? chopins { get; set; }
    public int? chopass { get; set; }
    public int? chopchi { get; set; }
    public string chcodimp { get; set; }
    public string chaziimp { get; set; }
    public string chtchiam { get; set; }
    public string chtmanut { get; set; }
    public string chstato { get; set; }    
    public DateTime? chdtapp { get; set; }
    /// <summary>
    /// The name is choraapi here but choraaPI in Chiamate. Code that matches the two classes by
    /// exact property name will not pair them.
    /// </summary>
    public int? choraapi { get; set; }
    public int? chminapi { get; set; }
    public int? choraapf { get; set; }
    public int? chminapf { get; set; }
    public string chrifer { get; set; }
    public string chtelef { get; set; }
    public string chcodseg { get; set; }
    public string chdescr1 { get; set; }
    public string chdescr2 { get; set; }
    public string chcodcli { get; set; }
    public string chstopi { get; set; }
    public string chnote { get; set; }
    public DateTime? chdtass { get; set; }
    public int? chorass { get; set; }
    public int? chminass { get; set; }
    public DateTime? chdtchi { get; set; }
    public int? chorachi { get; set; }
    public int? chminchi { get; set; }
    public DateTime? chdtlin { get; set; }
    public int? chorali { get; set; }
    public int? chminli { get; set; }
    public DateTime? chdtlfi { get; set; }
    public int? choralf { get; set; }
    public int? chminlf { get; set; }
    public string chvalfat { get; set; }
    public string cpccchk { get; set; }
    public int? chnrap1 { get; set; }
    public string chsrap1 { get; set; }
    public int? chnrap2 { get; set; }
    public string chsrap2 { get; set; }
    public string chmodrac { get; set; }
    public int? chprgann { get; set; }

    public string chserchi { get; set; }
    public string chdesfat { get; set; }
    public string chdessup { get; set; }

    /// <summary>
    /// chimpofa and chimpmat share the decimal(18, 4) store type, allowing up to
    /// 99999999999999.9999 with four decimals.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? chimpofa { get; set; }//decimal(18, 4)
    public string chserdoc { get; set; }
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? chimpmat { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? chimpman { get; set; }
    /// <summary>
    /// chperman is decimal(6, 2), so its largest value is 9999.99.
    /// </summary>
    [Column(TypeName = "decimal(6, 2)")]
    public decimal? chperman { get; set; }
    public string chflstim { get; set; }
    public string chfleste { get; set; }
    /// <summary>
    /// Neither chserext nor chrifiutata has a MaxLength or StringLength attribute. The length in
    /// the trailing note can only be imposed by the database column.
    /// </summary>
    public string chserext { get; set; } //varchar(8, 0)

    public string chrifiutata { get; set; } //varchar(30, 0)
  }
}
