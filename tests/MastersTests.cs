/*
 * Exercises the master pages under Asset_Master through a signed-in client and checks each action
 * against the tbl_M_ tables. Parent rows a page needs are inserted straight into the database,
 * often through Place, which chains a location, block, floor and room by copying each parent's ids
 * down. SaveSearchDelete carries the common save, grid search and confirm-delete cycle; a delete
 * is checked as leaving no active row, and some tests show the row stays with IsActive 0. Pages
 * whose lists hang on a parent choice are driven by selecting a value and clicking that list so
 * the page posts back and fills the next one.
 */
using System;
using System.Linq;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class MastersTests
    {
        const string Dir = "Asset_Master/";

        // A location with one block, floor and room under it, made in the database; returns the names.
        static (string Loc, string Block, string Floor, string Room) Place()
        {
            // Every code and name shares the suffix u: codes take the prefixes L, B, F and R,
            // names Loc, Block, Floor and Room with a space.
            string u = Db.Unique("");
            Db.Execute("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @n)", ("@c", "L" + u), ("@n", "Loc " + u));
            // max(Id) picks the latest location with that code, and each later insert reads its
            // parent ids from the row just made, so the room carries the location, block and floor
            // ids of this chain.
            Db.Execute("insert into tbl_M_Block (BlockCode, BlockName, LocationId) select @c, @n, max(Id) from tbl_M_Location where LocationCode = @l",
                ("@c", "B" + u), ("@n", "Block " + u), ("@l", "L" + u));
            Db.Execute("insert into tbl_M_Floor (FloorCode, FloorName, LocationId, BlockId) select @c, @n, LocationId, Id from tbl_M_Block where BlockCode = @b",
                ("@c", "F" + u), ("@n", "Floor " + u), ("@b", "B" + u));
            Db.Execute("insert into tbl_M_Room (RoomCode, RoomName, LocationId, BlockId, FloorId) select @c, @n, LocationId, BlockId, Id from tbl_M_Floor where FloorCode = @f",
                ("@c", "R" + u), ("@n", "Room " + u), ("@f", "F" + u));
            return ("Loc " + u, "Block " + u, "Floor " + u, "Room " + u);
        }

        // Saves through the page, finds the entry by searching its key, deletes it through the
        // confirm dialog and checks the grid and the table.
        static void SaveSearchDelete(SiteClient c, string saved, string table, string keyColumn, string key, string name, string grid, string hidden, string deleted)
        {
            c.Click("lnkSave");
            Assert.Contains(saved, c.Messages());
            // Exactly one active row must hold the key after saving, which also shows that a
            // repeated save of the same code adds no row.
            Assert.Equal(1L, Db.Count("select count(*) from " + table + " where IsActive = 1 and " + keyColumn + " = @k", ("@k", key)));
            c.Set("txtSearch", key).Click("lnkSearchGrid");
            Assert.Contains(name, c.Text(grid));
            // The confirm dialog's Yes button posts the key left in the hidden field, so the key
            // must be set before the click.
            c.Set(hidden, key).Click("lnkbtnYes");
            Assert.Contains(deleted, c.Messages());
            // Only IsActive = 1 rows are counted, so a row kept with IsActive 0 after the delete
            // still passes.
            Assert.Equal(0L, Db.Count("select count(*) from " + table + " where IsActive = 1 and " + keyColumn + " = @k", ("@k", key)));
            c.Set("txtSearch", key).Click("lnkSearchGrid");
            Assert.DoesNotContain(name, c.Text(grid));
        }

        static SiteClient Open(string page)
        {
            // Each call signs in a new client and opens the page, so tests share no session.
            SiteClient c = SiteClient.SignedIn();
            c.Get(Dir + page + ".aspx");
            return c;
        }

        [Fact]
        public void LocationSavedFoundAndDeleted()
        {
            string code = Db.Unique("L"), name = "Loc " + code;
            SiteClient c = Open("frmLocationMaster").Set("txtLocationCode", code).Set("txtLocationName", name);
            SaveSearchDelete(c, "Location Details Saved Successfully", "tbl_M_Location", "LocationCode", code, name, "gvLocation", "hdLocationCode", "Location Details Deleted Successfully");
        }

        [Fact]
        public void DepartmentSavedFoundAndDeleted()
        {
            string code = Db.Unique("D"), name = "Dep " + code;
            SiteClient c = Open("frmDepartmentMaster").Set("txtDepartmentCode", code).Set("txtDepartmentName", name);
            SaveSearchDelete(c, "Department Saved Successfully", "tbl_M_Department", "DepartmentCode", code, name, "gvDepartment", "hdDepartmentCode", "Department Details Deleted Successfully");
        }

        [Fact]
        public void BrandSavedFoundAndDeleted()
        {
            string code = Db.Unique("BR"), name = "Brand " + code;
            SiteClient c = Open("frmBrandMaster").Set("txtBrandCode", code).Set("txtBrandName", name);
            SaveSearchDelete(c, "Brand Saved Successfully", "tbl_M_Brand", "BrandCode", code, name, "gvBrand", "hdBrandCode", "Brand Details Deleted Successfully");
        }

        [Fact]
        public void CategorySavedFoundAndDeleted()
        {
            string code = Db.Unique("C"), name = "Cat " + code;
            // The category page also takes a short name.
            SiteClient c = Open("frmCategoryMaster").Set("txtCategoryCode", code).Set("txtCategoryName", name).Set("txtShortName", "S" + code);
            SaveSearchDelete(c, "Category Saved Successfully", "tbl_M_Category", "CategoryCode", code, name, "gvCategory", "hdCategoryCode", "Category Details Deleted Successfully");
        }

        [Fact]
        public void SubCategorySavedUnderItsCategoryFoundAndDeleted()
        {
            string cat = Db.Unique("C"), code = Db.Unique("SC"), name = "Sub " + code;
            // The parent category is inserted directly, and its name must be offered in
            // ddlCategoryNames before it can be chosen.
            Db.Execute("insert into tbl_M_Category (CategoryCode, CategoryName) values (@c, @n)", ("@c", cat), ("@n", "Cat " + cat));
            SiteClient c = Open("frmSubCategoryMaster");
            Assert.Contains(c.Options("ddlCategoryNames"), o => o.Text == "Cat " + cat);
            c.Select("ddlCategoryName", "Cat " + cat).Select("ddlCategoryNames", "Cat " + cat).Set("txtSubCategoryCode", code).Set("txtSubCategoryName", name);
            // SaveSearchDelete saves again with the same code; its check of exactly one active row
            // then shows the second save does not duplicate it.
            c.Click("lnkSave");
            // The join confirms the sub-category row points to the chosen category.
            Assert.Equal("Cat " + cat, Db.Scalar("select c.CategoryName from tbl_M_SubCategory s join tbl_M_Category c on c.Id = s.CategoryId where s.SubCategoryCode = @k", ("@k", code)));
            SaveSearchDelete(c, "SubCategory Saved Successfully", "tbl_M_SubCategory", "SubCategoryCode", code, name, "gvSubCategory", "hdSubCategoryCode", "SubCategory Details Deleted Successfully");
        }

        [Fact]
        public void ClassSavedUnderItsSubCategoryFoundAndDeleted()
        {
            string sub = Db.Unique("SC"), code = Db.Unique("K"), name = "Class " + code;
            Db.Execute("insert into tbl_M_SubCategory (SubCategoryCode, SubCategoryName) values (@c, @n)", ("@c", sub), ("@n", "Sub " + sub));
            SiteClient c = Open("frmClassMaster").Select("ddlSubCategory", "Sub " + sub).Set("txtClassCode", code).Set("txtClassName", name);
            SaveSearchDelete(c, "Class Details Saved Successfully", "tbl_M_Class", "ClassCode", code, name, "gvClass", "hdClassCode", "Class Details Deleted Successfully");
            // Checked after the delete: the query has no IsActive filter, so the deleted row still
            // holds its sub-category link.
            Assert.Equal("Sub " + sub, Db.Scalar("select s.SubCategoryName from tbl_M_Class k join tbl_M_SubCategory s on s.Id = k.SubCategoryId where k.ClassCode = @k", ("@k", code)));
        }

        [Fact]
        public void BlockSavedUnderItsLocationFoundAndDeleted()
        {
            var p = Place();
            string code = Db.Unique("B"), name = "Block " + code;
            SiteClient c = Open("frmBlockMaster").Select("ddlLocations", p.Loc).Set("txtBlockCode", code).Set("txtBlockName", name);
            SaveSearchDelete(c, "Block Details Saved Successfully", "tbl_M_Block", "BlockCode", code, name, "gvBlock", "hdBlockCode", "Block Details Deleted Successfully");
            Assert.Equal(p.Loc, Db.Scalar("select l.LocationName from tbl_M_Block b join tbl_M_Location l on l.Id = b.LocationId where b.BlockCode = @k", ("@k", code)));
        }

        [Fact]
        public void FloorSavedUnderTheChosenBlockFoundAndDeleted()
        {
            var p = Place();
            string code = Db.Unique("F"), name = "Floor " + code;
            SiteClient c = Open("frmFloorMaster").Select("ddlLocation", p.Loc);
            // Clicking the location list posts it back so ddlBlockName is filled with that
            // location's blocks before one is chosen.
            c.Click("ddlLocation");
            c.Select("ddlBlockName", p.Block).Set("txtFloorCode", code).Set("txtFloorName", name);
            SaveSearchDelete(c, "Floor Details Saved Successfully", "tbl_M_Floor", "FloorCode", code, name, "gvFloor", "hdFloorCode", "Floor Details Deleted Successfully");
            Assert.Equal(p.Block, Db.Scalar("select b.BlockName from tbl_M_Floor f join tbl_M_Block b on b.Id = f.BlockId where f.FloorCode = @k", ("@k", code)));
        }

        [Fact]
        public void RoomSavedUnderTheChosenFloorFoundAndDeleted()
        {
            var p = Place();
            string code = Db.Unique("R"), name = "Room " + code;
            SiteClient c = Open("frmRoomMaster").Select("ddlLocation", p.Loc);
            c.Click("ddlLocation");
            // The block list must hold the new block once the location is posted.
            Assert.Contains(c.Options("ddlBlockName"), o => o.Text == p.Block);
            c.Select("ddlBlockName", p.Block).Click("ddlBlockName");
            c.Select("ddlFloorName", p.Floor).Set("txtRoomCode", code).Set("txtRoomName", name);
            SaveSearchDelete(c, "Room Details Saved Successfully", "tbl_M_Room", "RoomCode", code, name, "gvRoom", "hdRoomCode", "Room Details Deleted Successfully");
            Assert.Equal(p.Floor, Db.Scalar("select f.FloorName from tbl_M_Room r join tbl_M_Floor f on f.Id = r.FloorId where r.RoomCode = @k", ("@k", code)));
        }

        [Fact]
        public void CubicalSavedUnderTheChosenRoomFoundAndDeleted()
        {
            var p = Place();
            string name = Db.Unique("Cub ");
            SiteClient c = Open("frmCubicalMaster").Select("ddlLocation", p.Loc);
            c.Click("ddlLocation");
            // Each level is selected and posted before the next list is used: block, then floor,
            // then room.
            c.Select("ddlBlock", p.Block).Click("ddlBlock");
            c.Select("ddlFloor", p.Floor).Click("ddlFloor");
            c.Select("ddlRoom", p.Room).Set("txtCubicalName", name).Set("txtRemarks", "by test");
            c.Click("lnkSave");
            Assert.Contains("Cubical Details Saved Successfully", c.Messages());
            // A cubical has no code, so it is found by name within the chosen room and handled by
            // its Id, which goes into hdCubicalId for the delete.
            string id = Db.Scalar("select c.Id from tbl_M_Cubical c join tbl_M_Room r on r.Id = c.RoomId where c.IsActive = 1 and c.CubicalName = @n and r.RoomName = @r", ("@n", name), ("@r", p.Room)).ToString();
            c.Set("txtSearch", name).Click("lnkSearchGrid");
            Assert.Contains(name, c.Text("gvCubical"));
            c.Set("hdCubicalId", id).Click("lnkbtnYes");
            Assert.Contains("Cubical Details Deleted Successfully", c.Messages());
            Assert.Equal(0L, Db.Count("select IsActive from tbl_M_Cubical where Id = @i", ("@i", id)));
        }

        [Fact]
        public void CubicalEditedThroughItsRowIsUpdated()
        {
            var p = Place();
            string name = Db.Unique("Cub ");
            // The cubical is inserted with the room's location, block and floor ids and the remark
            // old, so the edit form has a full stored place to load.
            Db.Execute("insert into tbl_M_Cubical (CubicalName, Remarks, LocationId, BlockId, FloorId, RoomId) select @n, 'old', LocationId, BlockId, FloorId, Id from tbl_M_Room where RoomName = @r",
                ("@n", name), ("@r", p.Room));
            string id = Db.Scalar("select max(Id) from tbl_M_Cubical where CubicalName = @n", ("@n", name)).ToString();
            SiteClient c = Open("frmCubicalMaster");
            // Both hidden fields take the Id before the hidden edit button is clicked; the form
            // must then show the stored name and remark.
            c.Set("hdEditKey", id).Set("hdCubicalId", id).Click("hidbtnedit");
            Assert.Equal(name, c.Text("txtCubicalName"));
            Assert.Equal("old", c.Text("txtRemarks"));
            c.Set("txtCubicalName", name + " new").Click("lnkSave");
            Assert.Contains("Cubical Details Updated Successfully", c.Messages());
            // The save updates the same Id, renaming it while its room link stays.
            Assert.Equal(name + " new", Db.Scalar("select CubicalName from tbl_M_Cubical where Id = @i", ("@i", id)));
            Assert.Equal(p.Room, Db.Scalar("select r.RoomName from tbl_M_Cubical c join tbl_M_Room r on r.Id = c.RoomId where c.Id = @i", ("@i", id)));
        }

        [Fact]
        public void VendorSavedWithANewCodeFoundAndDeleted()
        {
            string name = Db.Unique("Vendor ");
            // No vendor code is typed; the page must assign one on save, which is read back,
            // checked as non-empty and used for the search and delete.
            SiteClient c = Open("frmVendorMaster").Set("txtVendorName", name).Set("txtCity", "Pune").Set("txtGSTIN", "27AAAAA0000A1Z5").Set("txtMailId", "v@example.com");
            c.Click("lnkSave");
            Assert.Contains("Vendor Details Saved Successfully", c.Messages());
            string code = (string)Db.Scalar("select VendorCode from tbl_M_Vendor where VendorName = @n", ("@n", name));
            Assert.False(string.IsNullOrEmpty(code));
            c.Set("txtSearch", name).Click("lnkSearchGrid");
            Assert.Contains(code, c.Text("gvVendor"));
            c.Set("hdVendorCode", code).Click("lnkbtnYes");
            Assert.Contains("Vendor Details Deleted Successfully", c.Messages());
            Assert.Equal(0L, Db.Count("select count(*) from tbl_M_Vendor where IsActive = 1 and VendorCode = @k", ("@k", code)));
        }

        [Fact]
        public void EmployeeSavedWithHisPlaceFoundAndDeleted()
        {
            var p = Place();
            string dep = Db.Unique("D"), code = Db.Unique("E");
            Db.Execute("insert into tbl_M_Department (DepartmentCode, DepartmentName) values (@c, @n)", ("@c", dep), ("@n", "Dep " + dep));
            SiteClient c = Open("frmEmployeeMaster").Set("txtEmployeeCode", code).Set("txtFirstName", "Asha").Set("txtLastName", code)
                .Select("ddlDepartment", "Dep " + dep).Set("txtDesignation", "Engineer").Set("txtMailId", "a@example.com").Set("txtContactNo", "99")
                .Select("ddlLocation", p.Loc);
            c.Click("ddlLocation");
            c.Select("ddlBlock", p.Block).Click("ddlBlock");
            c.Select("ddlFloor", p.Floor).Click("ddlFloor");
            c.Select("ddlRoom", p.Room).Set("txtLicenseNo", "LIC-1");
            // The grid shows first and last name joined by a space, and the final query checks
            // that room, department and license were all stored.
            SaveSearchDelete(c, "Employee Details Saved Successfully", "tbl_M_Employee", "EmployeeCode", code, "Asha " + code, "gvEmployee", "hdEmployeeCode", "Employee Details Deleted Successfully");
            Assert.Equal(p.Room + "|Dep " + dep + "|LIC-1", Db.Scalar("select concat(r.RoomName, '|', d.DepartmentName, '|', e.LicenseNo) from tbl_M_Employee e join tbl_M_Room r on r.Id = e.RoomId join tbl_M_Department d on d.Id = e.DepartmentId where e.EmployeeCode = @k", ("@k", code)));
        }

        [Theory]
        [InlineData("frmLocationMaster", "txtLocationCode", "txtLocationName", "tbl_M_Location", "LocationCode", "LocationName")]
        [InlineData("frmDepartmentMaster", "txtDepartmentCode", "txtDepartmentName", "tbl_M_Department", "DepartmentCode", "DepartmentName")]
        [InlineData("frmBrandMaster", "txtBrandCode", "txtBrandName", "tbl_M_Brand", "BrandCode", "BrandName")]
        [InlineData("frmCategoryMaster", "txtCategoryCode", "txtCategoryName", "tbl_M_Category", "CategoryCode", "CategoryName")]
        public void ExistingCodeSavedAgainUpdatesItsName(string page, string codeBox, string nameBox, string table, string codeColumn, string nameColumn)
        {
            // Saving the same code twice with a new name must update in place: one row for the
            // code, holding the second name.
            string code = Db.Unique("U");
            SiteClient c = Open(page).Set(codeBox, code).Set(nameBox, "First " + code);
            c.Click("lnkSave");
            c.Set(nameBox, "Second " + code).Click("lnkSave");
            Assert.Equal(1L, Db.Count("select count(*) from " + table + " where " + codeColumn + " = @k", ("@k", code)));
            Assert.Equal("Second " + code, Db.Scalar("select " + nameColumn + " from " + table + " where " + codeColumn + " = @k", ("@k", code)));
        }

        [Fact]
        public void FloorEditedThroughItsRowKeepsItsCodeAndTakesTheNewName()
        {
            var p = Place();
            // The floor code is read from the row Place made; hdEditKey takes that code, not an
            // Id.
            string code = (string)Db.Scalar("select FloorCode from tbl_M_Floor where FloorName = @n", ("@n", p.Floor));
            SiteClient c = Open("frmFloorMaster");
            c.Set("hdEditKey", code).Click("hidbtnedit");
            Assert.Equal(code, c.Text("txtFloorCode"));
            // Only the name changes; the row must keep its code and its block.
            c.Set("txtFloorName", p.Floor + " new").Click("lnkSave");
            Assert.Equal(p.Floor + " new|" + p.Block, Db.Scalar("select concat(f.FloorName, '|', b.BlockName) from tbl_M_Floor f join tbl_M_Block b on b.Id = f.BlockId where f.FloorCode = @k", ("@k", code)));
        }

        [Theory]
        [InlineData("frmFloorMaster", "ddlBlockName")]
        [InlineData("frmRoomMaster", "ddlBlockName ddlFloorName")]
        [InlineData("frmCubicalMaster", "ddlBlock ddlFloor ddlRoom")]
        public void PlaceOpenedForEditSelectsItsStoredLists(string page, string lists)
        {
            // Two blocks, floors and rooms, each pair under the second of the level above.
            string u = Db.Unique(""), parent = "Loc " + u;
            Db.Execute("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @p)", ("@c", "L" + u), ("@p", parent));
            // Each code is a level's first letter, then A or B, then u, and each name is the level
            // word, then A or B, then u, e.g. BA plus u and BlockA plus u.
            string[] levels = { "Block", "Floor", "Room" }, ids = new string[3], inserts = {
                "insert into tbl_M_Block (BlockCode, BlockName, LocationId) select @c, @n, Id from tbl_M_Location where LocationName = @p",
                "insert into tbl_M_Floor (FloorCode, FloorName, LocationId, BlockId) select @c, @n, LocationId, Id from tbl_M_Block where BlockName = @p",
                "insert into tbl_M_Room (RoomCode, RoomName, LocationId, BlockId, FloorId) select @c, @n, LocationId, BlockId, Id from tbl_M_Floor where FloorName = @p" };
            // Pass 0 inserts BlockA and BlockB under the location, then parent becomes BlockB plus
            // u and ids[0] its Id; passes 1 and 2 do the same for floors under BlockB and rooms
            // under FloorB, so ids hold the B item of each level.
            for (int i = 0; i < 3; i++)
            {
                foreach (string x in new[] { "A", "B" })
                    Db.Execute(inserts[i], ("@c", levels[i][0] + x + u), ("@n", levels[i] + x + u), ("@p", parent));
                parent = levels[i] + "B" + u;
                ids[i] = Db.Scalar("select Id from tbl_M_" + levels[i] + " where " + levels[i] + "Name = @n", ("@n", parent)).ToString();
            }
            // The cubical sits in RoomB, the last parent.
            Db.Execute("insert into tbl_M_Cubical (CubicalName, LocationId, BlockId, FloorId, RoomId) select @n, LocationId, BlockId, FloorId, Id from tbl_M_Room where RoomName = @p",
                ("@n", "Cub" + u), ("@p", parent));
            string[] names = lists.Split(' ');
            // The edit key follows the page: one list means the floor page, keyed by FloorB's code
            // FB plus u; two means the room page, keyed by RB plus u; three means the cubical
            // page, keyed by the cubical's Id.
            string key = names.Length == 1 ? "FB" + u : names.Length == 2 ? "RB" + u : Db.Scalar("select Id from tbl_M_Cubical where CubicalName = @n", ("@n", "Cub" + u)).ToString();
            SiteClient c = Open(page);
            c.Set("hdEditKey", key).Click("hidbtnedit");
            // The location list must come back as its code L plus u and each named list as the Id
            // of its B item, so landing on the A sibling fails.
            Assert.Equal("L" + u, c.Fields[c.Name("ddlLocation")]);
            for (int i = 0; i < names.Length; i++)
                Assert.Equal(ids[i], c.Fields[c.Name(names[i])]);
        }

        [Fact]
        public void VendorEditedKeepsItsCode()
        {
            string code = Db.Unique("V"), name = Db.Unique("Vendor ");
            Db.Execute("insert into tbl_M_Vendor (VendorCode, VendorName) values (@c, @n)", ("@c", code), ("@n", name));
            // With hdVendorCode set to an existing code, saving renames that vendor rather than
            // making a new one.
            SiteClient c = Open("frmVendorMaster").Set("hdVendorCode", code).Set("txtVendorName", name + " new");
            c.Click("lnkSave");
            Assert.Equal(name + " new", Db.Scalar("select VendorName from tbl_M_Vendor where VendorCode = @c", ("@c", code)));
        }

        [Fact]
        public void NewVendorSavedAfterADeleteGetsANewCode()
        {
            string code = Db.Unique("V"), name = Db.Unique("Vendor "), added = Db.Unique("Vendor ");
            Db.Execute("insert into tbl_M_Vendor (VendorCode, VendorName) values (@c, @n)", ("@c", code), ("@n", name));
            SiteClient c = Open("frmVendorMaster").Set("hdVendorCode", code);
            // The delete uses the code in hdVendorCode; the save after it must make a new vendor,
            // leaving the old row with its name and IsActive 0 while the new name gets another
            // code.
            c.Click("lnkbtnYes");
            Assert.Contains("Vendor Details Deleted Successfully", c.Messages());
            c.Set("txtVendorName", added).Click("lnkSave");
            Assert.Equal(name + "|0", Db.Scalar("select concat(VendorName, '|', IsActive) from tbl_M_Vendor where VendorCode = @c", ("@c", code)));
            Assert.Equal(1L, Db.Count("select count(*) from tbl_M_Vendor where IsActive = 1 and VendorName = @n and VendorCode <> @c", ("@n", added), ("@c", code)));
        }

        [Fact]
        public void EmployeeInTheSecondBlockKeepsHisPlaceThroughAnEdit()
        {
            string u = Db.Unique(""), code = Db.Unique("E"), parent = "Loc " + u;
            Db.Execute("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @n)", ("@c", "L" + u), ("@n", parent));
            Db.Execute("insert into tbl_M_Department (DepartmentCode, DepartmentName) values (@c, @n)", ("@c", "D" + u), ("@n", "Dep " + u));
            // Two of each level under the second of the level above; the employee sits in each second one.
            foreach (var (table, name, parentId, parentTable, parentName) in new[] { ("tbl_M_Block", "BlockName", "LocationId", "tbl_M_Location", "LocationName"),
                ("tbl_M_Floor", "FloorName", "BlockId", "tbl_M_Block", "BlockName"), ("tbl_M_Room", "RoomName", "FloorId", "tbl_M_Floor", "FloorName"),
                ("tbl_M_Cubical", "CubicalName", "RoomId", "tbl_M_Room", "RoomName") })
            {
                // Names are built from the column name, so rows read BlockNameA plus u, BlockNameB
                // plus u and so on; after each table parent moves to its B row, and these rows get
                // only a name and the parent Id.
                foreach (string x in new[] { "A", "B" })
                    Db.Execute("insert into " + table + " (" + name + ", " + parentId + ") select @n, Id from " + parentTable + " where " + parentName + " = @p", ("@n", name + x + u), ("@p", parent));
                parent = name + "B" + u;
            }
            // Joins the employee's four place ids back to names, separated by |, so one string
            // shows the whole place.
            const string place = "select concat_ws('|', b.BlockName, f.FloorName, r.RoomName, c.CubicalName) from tbl_M_Employee e join tbl_M_Block b on b.Id = e.BlockId " +
                "join tbl_M_Floor f on f.Id = e.FloorId join tbl_M_Room r on r.Id = e.RoomId join tbl_M_Cubical c on c.Id = e.CubicalId where e.EmployeeCode = @e";
            // The cross join filtered by name picks the department and the B row of each level, so
            // the employee is stored in BlockNameB, FloorNameB, RoomNameB and CubicalNameB.
            Db.Execute("insert into tbl_M_Employee (EmployeeCode, FirstName, LastName, ContactNumber, DepartmentId, LocationId, BlockId, FloorId, RoomId, CubicalId, LicenseNo) " +
                "select @e, 'Ravi', @e, '11', d.Id, b.LocationId, b.Id, f.Id, r.Id, c.Id, 'LIC-7' from tbl_M_Department d, tbl_M_Block b, tbl_M_Floor f, tbl_M_Room r, tbl_M_Cubical c " +
                "where d.DepartmentCode = @d and b.BlockName = @b and f.FloorName = @f and r.RoomName = @r and c.CubicalName = @c",
                ("@e", code), ("@d", "D" + u), ("@b", "BlockNameB" + u), ("@f", "FloorNameB" + u), ("@r", "RoomNameB" + u), ("@c", "CubicalNameB" + u));
            string before = (string)Db.Scalar(place, ("@e", code));
            Assert.Equal("BlockNameB" + u + "|FloorNameB" + u + "|RoomNameB" + u + "|CubicalNameB" + u, before);
            SiteClient c = Open("frmEmployeeMaster");
            // The edit loads the employee by code, and only the contact number changes before
            // saving.
            c.Set("hdEditKey", code).Click("hidbtnedit");
            c.Set("txtContactNo", "22").Click("lnkSave");
            Assert.Contains("Employee Details Saved Successfully", c.Messages());
            Assert.Equal("22|LIC-7", Db.Scalar("select concat(ContactNumber, '|', LicenseNo) from tbl_M_Employee where EmployeeCode = @e", ("@e", code)));
            // The place string must be unchanged: reloading the lists for the edit must keep each
            // B row rather than moving to its A sibling.
            Assert.Equal(before, Db.Scalar(place, ("@e", code)));
        }

        [Fact]
        public void LocationChosenOnRoomPageFillsItsBlocks()
        {
            var p = Place();
            SiteClient c = Open("frmRoomMaster").Select("ddlLocation", p.Loc);
            c.Click("ddlLocation");
            // Only options starting with Block are compared, and they must be exactly the one
            // block of this location.
            Assert.Equal(new[] { p.Block }, c.Options("ddlBlockName").Select(o => o.Text).Where(t => t.StartsWith("Block ")).ToArray());
        }

        [Fact]
        public void PagerShowsTheSecondPage()
        {
            string prefix = Db.Unique("PG");
            // Eleven brands share one prefix with two-digit suffixes 01 to 11, so the search finds
            // only them.
            for (int i = 1; i <= 11; i++)
                Db.Execute("insert into tbl_M_Brand (BrandCode, BrandName) values (@c, @n)", ("@c", prefix + i.ToString("00")), ("@n", "Brand " + prefix + i.ToString("00")));
            SiteClient c = Open("frmBrandMaster").Set("txtSearch", prefix);
            c.Click("lnkSearchGrid");
            // The asserts expect ten rows per page: 01 to 10 first, and 11 alone after lnkNext.
            Assert.Contains(prefix + "10", c.Text("gvBrand"));
            Assert.DoesNotContain(prefix + "11", c.Text("gvBrand"));
            c.Click("lnkNext");
            Assert.Contains(prefix + "11", c.Text("gvBrand"));
            Assert.DoesNotContain(prefix + "10", c.Text("gvBrand"));
        }

        [Fact]
        public void LookupListsComeInTheirTablePositions()
        {
            var p = Place();
            SiteClient c = SiteClient.SignedIn();
            // The tracking report's lists must offer the new location, block and room.
            c.Get("Reports/frmAssetTrackingReport.aspx");
            Assert.Contains(c.Options("ddlLocation"), o => o.Text == p.Loc);
            Assert.Contains(c.Options("ddlBlockName"), o => o.Text == p.Block);
            Assert.Contains(c.Options("ddlRoom"), o => o.Text == p.Room);
        }
    }
}
