/*
 * Keeps one XML fragment of model elements for the tests, linked by Id: each FamilySymbol names
 * its Family, each FamilyInstance its Symbol, and each Dimension its DimensionType and an
 * OwnerView of 1, an Id no element here has.
 */
namespace IXRIRIO.Tests
{
    /// <summary>Framing types and instances, "直钢筋" bars along X, -X and Y, dimensions and a text note.</summary>
    static class FramingModel
    {
        /// <summary>
        /// Type 3 alone carries a parameter, b = 0.8, and like type 7 has two instances. Types 5
        /// and 6 share KL3, types 3 and 6 share C35, and names 7 and 8 begin with a space. Bars 42
        /// and 43 cover one segment in opposite directions. Dimensions 52 and 53 differ only in
        /// their second point, 0.2 against 0.1, and 54 has three points.
        /// </summary>
        public const string Xml = @"
  <Family Id='2' Name='梁' Category='OST_StructuralFraming' />
  <FamilySymbol Id='3' Name='KL1-C35' Family='2'><Parameter Name='b' Double='0.8' /></FamilySymbol>
  <FamilySymbol Id='4' Name='KL2-C40' Family='2' />
  <FamilySymbol Id='5' Name='KL3-C30' Family='2' />
  <FamilySymbol Id='6' Name='KL3-C35' Family='2' />
  <FamilySymbol Id='7' Name=' 400 x 50详图' Family='2' />
  <FamilySymbol Id='8' Name=' 400 x 60详图' Family='2' />
  <FamilyInstance Id='10' Symbol='3' />
  <FamilyInstance Id='11' Symbol='3' />
  <FamilyInstance Id='12' Symbol='4' />
  <FamilyInstance Id='13' Symbol='5' />
  <FamilyInstance Id='14' Symbol='6' />
  <FamilyInstance Id='15' Symbol='7' />
  <FamilyInstance Id='16' Symbol='8' />
  <FamilyInstance Id='17' Symbol='7' />
  <Family Id='40' Name='直钢筋' Category='OST_GenericModel' />
  <FamilySymbol Id='41' Name='直钢筋' Family='40' />
  <FamilyInstance Id='42' Symbol='41' Start='0 0 0' End='3 0 0'><Parameter Name='钢筋长度' Double='3' /><Parameter Name='钢筋编号' String='1号' /></FamilyInstance>
  <FamilyInstance Id='43' Symbol='41' Start='3 0 0' End='0 0 0'><Parameter Name='钢筋长度' Double='3' /><Parameter Name='钢筋编号' String='2号' /></FamilyInstance>
  <FamilyInstance Id='44' Symbol='41' Start='0 0 0' End='0 3 0'><Parameter Name='钢筋长度' Double='3' /><Parameter Name='钢筋编号' String='3号' /></FamilyInstance>
  <DimensionType Id='50' Name='WW - 集中标注Short' />
  <DimensionType Id='51' Name='WW-集中标注' />
  <Dimension Id='52' DimensionType='50' OwnerView='1' Start='0 0 0' End='1 0 0' Points='0 0 0;0.2 0 0' />
  <Dimension Id='53' DimensionType='50' OwnerView='1' Start='0 0 0' End='1 0 0' Points='0 0 0;0.1 0 0' />
  <Dimension Id='54' DimensionType='51' OwnerView='1' Start='0 0 0' End='1 0 0' Points='0 0 0;0.2 0 0;0.5 0 0' />
  <TextNote Id='60' Text='说明' OwnerView='1' />";
    }
}
