/*
 * Sheet model for the K03 tests: Host wraps this fragment in a Model element beside view 1, so its
 * ids start at 2. Slabs 10 and 11 share 编号 PB1, slab 12 is PB2 with 附件类型 洞口, and column 13 also
 * has 名称 PB1 but belongs to family 柱.
 */
namespace IXRIRIO.Tests
{
    /// <summary>Three "预制板" slabs and a column, drafting views named with a slab id, and four sheets.</summary>
    static class SheetsModel
    {
        /// <summary>
        /// Drafting view 32 names id 99, which matches no element; sheet 24 shares view 31 with
        /// sheet 22, and the sheet numbers mix a letter, a figure and leading zeros.
        /// </summary>
        public const string Xml = @"
  <Family Id='2' Name='预制板' Category='OST_GenericModel'>
    <Parameter Name='名称' String='' /><Parameter Name='编号' String='' /><Parameter Name='附件类型' String='' />
  </Family>
  <FamilySymbol Id='3' Name='PB' Family='2' />
  <Family Id='4' Name='柱' Category='OST_GenericModel'><Parameter Name='名称' String='' /></Family>
  <FamilySymbol Id='5' Name='柱1' Family='4' />
  <FamilyInstance Id='10' Symbol='3'><Parameter Name='名称' String='PB1' /><Parameter Name='编号' String='PB1' /><Parameter Name='附件类型' String='' /></FamilyInstance>
  <FamilyInstance Id='11' Symbol='3'><Parameter Name='名称' String='PB1' /><Parameter Name='编号' String='PB1' /><Parameter Name='附件类型' String='' /></FamilyInstance>
  <FamilyInstance Id='12' Symbol='3'><Parameter Name='名称' String='PB2' /><Parameter Name='编号' String='PB2' /><Parameter Name='附件类型' String='洞口' /></FamilyInstance>
  <FamilyInstance Id='13' Symbol='5'><Parameter Name='名称' String='PB1' /></FamilyInstance>
  <ViewDrafting Id='30' Name='大样(10)' />
  <ViewDrafting Id='31' Name='大样(12)' />
  <ViewDrafting Id='32' Name='大样(99)' />
  <ViewSheet Id='21' Views='30'><Parameter Name='图纸名称' String='PB1详图' /><Parameter Name='图纸编号' String='DSTU-2' /></ViewSheet>
  <ViewSheet Id='22' Views='31'><Parameter Name='图纸名称' String='PB2详图：洞口' /><Parameter Name='图纸编号' String='DSTU-1B：图2' /></ViewSheet>
  <ViewSheet Id='23' Views='32'><Parameter Name='图纸名称' String='PB1' /><Parameter Name='图纸编号' String='DSTU-1' /></ViewSheet>
  <ViewSheet Id='24' Views='31'><Parameter Name='图纸名称' String='PB9详图PB' /><Parameter Name='图纸编号' String='DSTU-003' /></ViewSheet>";
    }
}
