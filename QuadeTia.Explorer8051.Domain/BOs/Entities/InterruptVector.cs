/*
 * Pairs an interrupt vector address of up to four characters with a name of up to ten, under a
 * database-generated identity key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities
{
    public class InterruptVector
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual int Id { get; set; }

        [Required]
        [StringLength(4)]
        public virtual string Address { get; set; }

        [Required]
        [StringLength(10)]
        public virtual string InterruptName { get; set; }
    }
}
