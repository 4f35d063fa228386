/*
 * Structural-framing slabs with tags for tag-direction tests. MoreTags and TagWithoutDirection
 * define no family of their own and refer to family 2, symbol 3 and slab 13, so they depend on Xml
 * being in the same model. Their ids 14 to 16 and 24 to 27 avoid those of Xml, so all three can be
 * concatenated into one model. Truss counts sit on the types, not the instances, so slabs 10 and
 * 11 share 4 and differ only in rotation.
 */
namespace IXRIRIO.Tests
{
    /// <summary>Slabs of 4, 2 and 3 trusses turned 0°, 90° and 180°, each with a structural framing tag, and a text note.</summary>
    static class TagsModel
    {
        /// <summary>
        /// Rotations are in radians (π/2 and π). Slabs stand 10 units apart along X, and each tag
        /// head is 5 units above its slab. Every tag starts with 方向 9, and note 30 is the one
        /// element that is not a tag.
        /// </summary>
        public const string Xml = @"
  <Family Id='2' Name='预制板' Category='OST_StructuralFraming' />
  <FamilySymbol Id='3' Name='PB4' Family='2'><Parameter Name='桁架钢筋数' Integer='4' /></FamilySymbol>
  <FamilySymbol Id='4' Name='PB2' Family='2'><Parameter Name='桁架钢筋数' Integer='2' /></FamilySymbol>
  <FamilySymbol Id='5' Name='PB3' Family='2'><Parameter Name='桁架钢筋数' Integer='3' /></FamilySymbol>
  <FamilyInstance Id='10' Symbol='3' Point='0 0 0' Rotation='0' />
  <FamilyInstance Id='11' Symbol='3' Point='10 0 0' Rotation='1.5707963267948966' />
  <FamilyInstance Id='12' Symbol='4' Point='20 0 0' Rotation='3.141592653589793' />
  <FamilyInstance Id='13' Symbol='5' Point='30 0 0' Rotation='1.5707963267948966' />
  <IndependentTag Id='20' Category='OST_StructuralFramingTags' Tagged='10' Head='0 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <IndependentTag Id='21' Category='OST_StructuralFramingTags' Tagged='11' Head='10 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <IndependentTag Id='22' Category='OST_StructuralFramingTags' Tagged='12' Head='20 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <IndependentTag Id='23' Category='OST_StructuralFramingTags' Tagged='13' Head='30 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <TextNote Id='30' Text='说明' OwnerView='1' />";

        /// <summary>Tags of a 4-truss slab turned 170°, a slab whose type has no 桁架钢筋数 and a beam placed by a curve.</summary>
        public const string MoreTags = @"
  <FamilySymbol Id='6' Name='PB' Family='2' />
  <FamilyInstance Id='14' Symbol='3' Point='50 0 0' Rotation='2.9670597283903604' />
  <FamilyInstance Id='15' Symbol='6' Point='60 0 0' Rotation='0' />
  <FamilyInstance Id='16' Symbol='3' Start='70 0 0' End='80 0 0' />
  <IndependentTag Id='25' Category='OST_StructuralFramingTags' Tagged='14' Head='50 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <IndependentTag Id='26' Category='OST_StructuralFramingTags' Tagged='15' Head='60 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>
  <IndependentTag Id='27' Category='OST_StructuralFramingTags' Tagged='16' Head='70 5 0' OwnerView='1'><Parameter Name='方向' Integer='9' /></IndependentTag>";

        /// <summary>A tag of the slab 13 whose family has no 方向.</summary>
        public const string TagWithoutDirection = @"
  <IndependentTag Id='24' Category='OST_StructuralFramingTags' Tagged='13' Head='40 5 0' OwnerView='1' />";
    }
}
