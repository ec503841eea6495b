/*
 * Bundles several nullable result objects, two of them (chiamate_Out and uscita) of the same
 * Chiamate_out type, with three error strings declared without ?, unlike the nullable error fields
 * of Prog_out.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace DalnoVia.Models
{
    public class Output_Chiamate
    {
        public ChiamateTableOut? chiamataTable { get; set; }
        public Chiamate_out?  chiamate_Out { get; set; }
        public ChiamataSeriale_out? chiaser_Out { get; set; }
        public Prog_out? prog_Out { get; set; }
        public Chiamate_out? uscita { get; set; }
        public string err_title { get; set; }
        public string err_detail { get; set; }
        public string err_status_code { get; set; }
    }
}
