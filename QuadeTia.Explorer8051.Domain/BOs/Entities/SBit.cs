/*
 * Pairs a bit address of up to two characters with a name of up to twenty, under a
 * database-generated identity key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities
{
    public class SBit
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual int Id { get; set; }

        [Required]
        [StringLength(2)]
        public virtual string Address { get; set; }

        [Required]
        [StringLength(20)]
        public virtual string Name { get; set; }
    }
}
