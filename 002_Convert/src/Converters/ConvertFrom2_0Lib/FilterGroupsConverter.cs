/*
 * Converts filter group files from the old format. ConvertFilterGroups reads every ".fgroup" file
 * under Config/FilterGroups with the protobuf loader built on ProtobufOldModel.Model, then hands
 * each group to ConvertAndSaveFilterGroup. That method copies the fields one by one and saves the
 * result with a default SaveLoadObjectProto, so the new files are not written with the old model.
 */
using System;
using System.IO;
using Common;
using ConvertFrom2_0Lib.Old;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ConvertFrom2_0Lib
{
    public class FilterGroupsConverter
    {
        public void ConvertFilterGroups()
        {
            RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.FilterGroup>(Path.Combine(Environment.CurrentDirectory, "Config", "FilterGroups"), ".fgroup", ConvertAndSaveFilterGroup
                ,
                false,new SaveLoadObjectProto(ProtobufOldModel.Model));
        }

        public ZenreVex.Model.FilterGroup ConvertFilterGroup(ConvertFrom2_0Lib.Old.FilterGroup oldGroup)
        {
            var group = new ZenreVex.Model.FilterGroup()
            {
                Abbreviation = oldGroup.Abbreviation,
                Color = oldGroup.Color,
                Description = oldGroup.Description,
                FilterId = oldGroup.FilterId,
                Id = oldGroup.Id,
                IsBase = oldGroup.IsBase,
                IsWeak = oldGroup.IsWeak,
                Name = oldGroup.Name
            };
            return group;
        }

        private void ConvertAndSaveFilterGroup(ConvertFrom2_0Lib.Old.FilterGroup oldGroup)
        {
            var newGroup = ConvertFilterGroup(oldGroup);
            // The relative directory is joined to the working directory by plain string
            // concatenation, not Path.Combine. Any separator between the two must therefore
            // already be part of the relative directory.
            new SaveLoadObjectProto().SaveObject(Path.Combine(Environment.CurrentDirectory+PathsProvider.GetRelativeDir<ZenreVex.Model.FilterGroup>(), newGroup.GetFileName()),newGroup);
        }
    }
}
