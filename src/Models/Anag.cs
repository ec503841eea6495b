using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
    /// <summary>
    /// The anag.
    /// </summary>
    [Keyless]
    public class Anag
    {
        /// <summary>
        ///     Gets or sets the antipcon.
        /// </summary>
        public string antipcon { get; set; }

        /// <summary>
        ///     Gets or sets the ancodice.
        /// </summary>
        public string ancodice { get; set; }

        /// <summary>
        ///     Gets or sets the an_email.
        /// </summary>
        public string an_email { get; set; }

        /// <summary>
        ///     Gets or sets the ancodfis.
        /// </summary>
        public string ancodfis { get; set; }

        /// <summary>
        ///     Gets or sets the anpariva.
        /// </summary>
        public string anpariva { get; set; }

        /// <summary>
        ///     Gets or sets the anindiri.
        /// </summary>
        public string anindiri { get; set; }

        /// <summary>
        ///     Gets or sets the antelefo.
        /// </summary>
        public string antelefo { get; set; }

        /// <summary>
        ///     Gets or sets the annumcel.
        /// </summary>
        public string annumcel { get; set; }

        /// <summary>
        ///     Gets or sets the an_empec.
        /// </summary>
        public string an_empec { get; set; }

        /// <summary>
        ///     Gets or sets the andescri.
        /// </summary>
        public string andescri { get; set; }

        /// <summary>
        ///     Gets or sets the annumlis.
        /// </summary>
        public string annumlis { get; set; }
    }

    /// <summary>
    /// The anag comm imp.
    /// </summary>
    public class AnagCommImp
    {
        /// <summary>
        /// Gets or sets the cli.
        /// </summary>
        public AnagTable? cli { get; set; }

        /// <summary>
        /// Gets or sets the comm.
        /// </summary>
        public CommesseVT_Table? comm { get; set; }

        /// <summary>
        /// Gets or sets the imp.
        /// </summary>
        public ImpiantoTable? imp { get; set; }
    }

    /// <summary>
    /// The anag table.
    /// </summary>
    public class AnagTable
    {
        /// <summary>
        /// Gets or sets the antipcon.
        /// </summary>
        [Key]
        public string antipcon { get; set; }

        /// <summary>
        /// Gets or sets the ancodice.
        /// </summary>
        [Key]
        public string ancodice { get; set; }

        /// <summary>
        /// Gets or sets the ancodazi.
        /// </summary>
        [Key]
        public string ancodazi { get; set; }

        /// <summary>
        /// Gets or sets the an_email.
        /// </summary>
        public string an_email { get; set; }

        /// <summary>
        /// Gets or sets the ancodfis.
        /// </summary>
        public string ancodfis { get; set; }

        /// <summary>
        /// Gets or sets the anpariva.
        /// </summary>
        public string anpariva { get; set; }

        /// <summary>
        /// Gets or sets the anindiri.
        /// </summary>
        public string anindiri { get; set; }

        /// <summary>
        /// Gets or sets the antelefo.
        /// </summary>
        public string antelefo { get; set; }

        /// <summary>
        /// Gets or sets the annumcel.
        /// </summary>
        public string annumcel { get; set; }

        /// <summary>
        /// Gets or sets the an_empec.
        /// </summary>
        public string an_empec { get; set; }

        /// <summary>
        /// Gets or sets the andescri.
        /// </summary>
        public string andescri { get; set; }

        /// <summary>
        /// Gets or sets the annumlis.
        /// </summary>
        public string annumlis { get; set; }

        /// <summary>
        /// Gets or sets the andtobso.
        /// </summary>
        public DateTime? andtobso { get; set; }
    }

    /// <summary>
    /// The anag v t.
    /// </summary>
    [Keyless]
    public class AnagVT
    {
        /// <summary>
        /// Gets or sets the antipcon.
        /// </summary>
        public string antipcon { get; set; }

        /// <summary>
        /// Gets or sets the ancodice.
        /// </summary>
        public string ancodice { get; set; }

        /// <summary>
        /// Gets or sets the an_email.
        /// </summary>
        public string an_email { get; set; }

        /// <summary>
        /// Gets or sets the ancodfis.
        /// </summary>
        public string ancodfis { get; set; }

        /// <summary>
        /// Gets or sets the anpariva.
        /// </summary>
        public string anpariva { get; set; }

        /// <summary>
        /// Gets or sets the anindiri.
        /// </summary>
        public string anindiri { get; set; }

        /// <summary>
        /// Gets or sets the antelefo.
        /// </summary>
        public string antelefo { get; set; }

        /// <summary>
        /// Gets or sets the annumcel.
        /// </summary>
        public string annumcel { get; set; }

        /// <summary>
        /// Gets or sets the an_empec.
        /// </summary>
        public string an_empec { get; set; }

        /// <summary>
        /// Gets or sets the andescri.
        /// </summary>
        public string andescri { get; set; }

        /// <summary>
        /// Gets or sets the annumlis.
        /// </summary>
        public string annumlis { get; set; }

        /// <summary>
        /// Gets or sets the andtobso.
        /// </summary>
        public DateTime? andtobso { get; set; }

        /// <summary>
        /// Gets or sets the ancodazi.
        /// </summary>
        public string ancodazi { get; set; }
    }
}
