/*
 * Adds IQA, item-type, device, display and merchant-group configurations through
 * DGConfigAdminDataController and reads each back by id to check that its fields survive the round
 * trip. Every test class calls Database.Use first, which builds the shared test database once, so
 * these tests share its rows with the institution and merchant tests. The scanner checks read rows
 * that Database seeds, and the merchant-group test borrows InstitutionTests.AddInstitution to get
 * a parent institution.
 */
using System;
using System.Linq;
using Syrinex.Direct;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class CaptureConfigurationTests
    {
        /// <summary>
        /// Touching Database's static field builds the database on first use only; later instances
        /// reuse it.
        /// </summary>
        public CaptureConfigurationTests() { Database.Use(); }

        [Fact]
        public void IqaItemTypeDeviceDisplayAndScannerConfigurationsAreRead()
        {
            var iqa = new IqaConfiguration { IqaConfigurationId = Guid.NewGuid(), Name = "Strict IQA", Description = "tight" };
            // Adds return true on success. The user is passed as "admin", except for the item
            // types, which pass null.
            Assert.True(DGConfigAdminDataController.AddIqaConfiguration(iqa, "admin"));
            Assert.Equal("tight", DGConfigAdminDataController.GetIqaConfiguration(iqa.IqaConfigurationId).Description);

            var itemTypes = new ItemTypeConfiguration { ItemTypeConfigurationId = Guid.NewGuid() };
            itemTypes.ItemTypeConfig.ItemTypes.Add(new CaptureItemType("Check"));
            Assert.True(DGConfigAdminDataController.AddItemTypeConfiguration(itemTypes, null));
            // The stored item-type list is read back and searched by name.
            Assert.True(DGConfigAdminDataController.GetItemTypeConfiguration(itemTypes.ItemTypeConfigurationId).ItemTypeConfig.ItemTypeExists("Check"));

            var device = new DeviceConfiguration { DeviceConfigId = Guid.NewGuid(), Name = "Teller scanners", Description = "desk", EndorsementEnabled = true, EndorsementLine1 = "FOR DEPOSIT ONLY", DuplicateHistorySize = 500 };
            Assert.True(DGConfigAdminDataController.AddDeviceConfiguration(device, "admin"));
            // The endorsement text and the duplicate history size are both read back unchanged.
            DeviceConfiguration storedDevice = DGConfigAdminDataController.GetDeviceConfiguration(device.DeviceConfigId);
            Assert.Equal("FOR DEPOSIT ONLY", storedDevice.EndorsementLine1);
            Assert.Equal(500, storedDevice.DuplicateHistorySize);

            var display = new DisplayConfiguration { DisplayConfigurationId = Guid.NewGuid(), Name = "Merchant grid", Description = "columns", DepositSchemaName = "Merchant" };
            display.DisplayConfig = new DisplayConfig { MainFieldGroup = new System.Collections.Generic.List<CaptureField> { new CaptureField { Name = "Amount", DisplayName = "Amount", Visible = true } } };
            Assert.True(DGConfigAdminDataController.AddDisplayConfiguration(display, "admin"));
            Assert.Equal("Amount", DGConfigAdminDataController.GetDisplayConfiguration(display.DisplayConfigurationId).DisplayConfig.MainFieldGroup.Single().DisplayName);
            // GetDepositItemsFields returns no fields for "ATM" in this database.
            Assert.Empty(DGConfigAdminDataController.GetDepositItemsFields("ATM"));

            // Of the two seeded scanner rows, GetScanners(true) returns only the Desk 1 scanner.
            Assert.Equal(Database.Scanner, DGConfigAdminDataController.GetScanners(true).Single().Id);
            Assert.Equal("acmescan", DGConfigAdminDataController.GetScanner(Database.Scanner).DeviceLibrary);
            DGConfigAdminDataController.SetScannerAvailable(Database.Scanner, false);
            Assert.False(DGConfigAdminDataController.GetScanner(Database.Scanner).IsAvailable);
            // Availability is set back at the end because the database is shared with the other
            // tests.
            DGConfigAdminDataController.SetScannerAvailable(Database.Scanner, true);
        }

        [Fact]
        public void MerchantGroupsSaveTheirExportTemplatesAndCustomFields()
        {
            // A merchant group needs an institution, which comes from InstitutionTests' helper.
            Guid institution = InstitutionTests.AddInstitution("Exporting").InstitutionId;
            var added = new MerchantGroup { MerchantGroupId = Guid.NewGuid(), Name = "Exporters", Description = "csv", InstitutionId = institution };
            Assert.True(DGConfigAdminDataController.AddMerchantGroup(added, "admin"));

            MerchantGroup group = DGConfigAdminDataController.GetMerchantGroup(added.MerchantGroupId);
            // The reloaded group gets a template marked Add, a new name and a custom field marked
            // New, all saved by one update.
            group.ExportTemplates.Add(new ClientExportTemplate(ClientExportOptionsType.CSV) { Id = Guid.NewGuid(), Name = "Daily CSV", EntityId = group.MerchantGroupId, State = ObjectState.Add });
            group.Name = "Exporters West";
            group.DepositCustomFieldGroupId = Guid.NewGuid();
            // The custom field points at the group's new deposit field group id.
            group.AllLevelCustomFields.DepositFields.Add(new CustomField { CustomFieldId = Guid.NewGuid(), CustomFieldGroupId = group.DepositCustomFieldGroupId, Name = "Invoice", DisplayName = "Invoice no.", FieldType = "Date", Length = 12, DepositSchemaName = "Merchant", State = ObjectState.New });
            Assert.Equal(CRUDOperationStatus.Success, DGConfigAdminDataController.UpdateMerchantGroup(group, "admin"));

            group = DGConfigAdminDataController.GetMerchantGroup(added.MerchantGroupId);
            Assert.Equal("Exporters West", group.Name);
            ClientExportTemplate template = group.ExportTemplates.Single();
            Assert.Equal("Daily CSV", template.Name);
            Assert.Equal(ClientExportOptionsType.CSV, template.ExportOptionsType);
            // Cloning a flat-file template copies each field's length, justification and padding
            // character; this check makes no database call.
            var flat = new ClientExportTemplate(ClientExportOptionsType.FlatFile);
            flat.AddExportField(new ClientExportField { Name = "Amount", Length = 10, JustificationType = JustificationType.Right, JustificationCharacter = '0' });
            ClientExportField copied = ((ClientExportTemplate)flat.Clone()).Fields.Single();
            Assert.Equal(new object[] { 10, JustificationType.Right, '0' }, new object[] { copied.Length, copied.JustificationType, copied.JustificationCharacter });
            CustomField field = group.DepositCustomFields.Single();
            Assert.Equal("Invoice no.", field.DisplayName);
            Assert.Equal("Date", field.FieldType);
            // An unknown id yields a group with no deposit fields rather than an error.
            Assert.Empty(DGConfigAdminDataController.GetAllLevelCustomFieldGroup(Guid.NewGuid(), "Group").DepositFields);
        }
    }
}
