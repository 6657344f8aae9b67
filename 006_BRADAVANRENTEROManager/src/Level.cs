/*
 * A level record with a name and a Priority, saved, updated, deleted, loaded and searched through
 * LevelManager. Save stores the returned id in Id; Load copies Name, Priority and IsDeleted from
 * the row for the current Id, keeps the old values when none is found, and never touches CreatedBy
 * or ChangedBy.
 */
using System.Data;
using BRADAVAN.RENTERO.Manager.DAL;

namespace BRADAVAN.RENTERO.Manager
{
    public class Level
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        public int ChangedBy { get; set; }

        public int Save()
        {
            int id = LevelManager.Save(this);
            Id = id;
            return id;
        }

        public bool Update()
        {
            return LevelManager.Update(this);
        }

        public bool Delete()
        {
            return LevelManager.Delete(this);
        }

        public void Load()
        {
            Level level = LevelManager.GetById(Id);
            if (level != null)
            {
                Name = level.Name;
                Priority = level.Priority;
                IsDeleted = level.IsDeleted;
            }
        }

        public static DataSet Search(SearchLevelParameters parameters)
        {
            return LevelManager.Search(parameters);
        }
    }

    public struct SearchLevelParameters
    {
        public string Name;
        public int Priority;
    }
}
