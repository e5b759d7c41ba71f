/*
 * Layers save handling over StorageAccessor: the public ForSystem and ForNormal calls pass through
 * ForSystemImpl, ForNormalImpl, ForNormalImpl2 and ForNormalImpl3 before reaching file I/O.
 * Deleting writes a record with Empty set rather than removing the file, and loading or checking
 * existence treats such a record as absent. For AutoSlot, when the saved scenario has the
 * NextGameOver flag, a second record in ClearDataBackupSlot is saved, loaded and checked with it.
 * create lays down the system file and six slot files.
 */
using System;
using UnityEngine;

public class SaveDataAccessor {
  private class Impl {
    /// <summary>
    /// Counts only file presence: a system file and slots 0 through 5 written empty by create still
    /// report true.
    /// </summary>
    public static bool is_created() {
      if( false == StorageAccessor.exist() ) {
        return false;
      }

      for( int i = 0; i < 6; ++i ) {
        if( false == StorageAccessor.exist( ( eSaveCommonProcess )i ) ) {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Writes an empty system record and six empty slot records where files are missing, leaving
    /// existing files untouched. The early returns inside try still run the finally block, which,
    /// because is_success is still false, deletes just the files this call created, so a partial
    /// failure leaves storage as it was.
    /// </summary>
    public static bool create() {
      bool is_success = false;

      bool is_created_system = false;
      var created_slots = new System.Collections.Generic.List<eSaveCommonProcess>();

      try {
        // SystemData の作成
        if( false == StorageAccessor.exist() ) {
          var sys_data = new CSystemSaveData();
          sys_data.Empty = true;

          if( false == StorageAccessor.save( sys_data ) ) {
            return false;
          }
          is_created_system = true;
        }

        // 空のデータを作成しておく
        var empty_data = new CDqSaveData();
        // One empty instance is reused for every slot; marking it Empty makes later loads and
        // existence checks report the slot as unused.
        empty_data.Empty = true;

        for( int i = 0; i < 6; ++i ) {
          var save_slot = ( eSaveCommonProcess )i;

          if( false == StorageAccessor.exist( save_slot ) ) {
            if( false == StorageAccessor.save( save_slot, empty_data ) ) {
              return false;
            }
            created_slots.Add( save_slot );
          }
        }

        is_success = true;


      } finally {
        if( false == is_success ) {
          if( true == is_created_system ) {
            // Rollback uses StorageAccessor.delete, which removes the file, unlike the delete
            // methods below, which overwrite it with an empty record.
            StorageAccessor.delete();
          }

          foreach( var slot in created_slots ) {
            StorageAccessor.delete( slot );
          }
        }
      }

      return is_success;
    }
  }

  public static bool is_created() {
    var result = Impl.is_created();
    return result;
  }

  public static bool create() {
    var result = Impl.create();
    return result;
  }

  public class ForSystem {
    public static bool save( CSystemSaveData system_save_data ) {
      var result = ForSystemImpl.save( system_save_data );
      return result;
    }

    public static bool load( CSystemSaveData system_save_data ) {
      var result = ForSystemImpl.load( system_save_data );
      return result;
    }

    public static bool delete() {
      var result = ForSystemImpl.delete();
      return result;
    }

    public static bool exist() {
      var result = ForSystemImpl.exist();
      return result;
    }
  }

  public class ForNormal {
    public static bool save( eSaveCommonProcess save_slot, CDqSaveData save_data, CDqSaveData backup ) {
      var result = ForNormalImpl.save( save_slot, save_data, backup );
      return result;
    }

    public static bool load( eSaveCommonProcess save_slot, CDqSaveData save_data, ref CDqSaveData backup ) {
      var result = ForNormalImpl.load( save_slot, save_data, ref backup );
      return result;
    }

    public static bool delete( eSaveCommonProcess save_slot ) {
      var result = ForNormalImpl.delete( save_slot );
      return result;
    }

    public static bool exist( eSaveCommonProcess save_slot ) {
      var result = ForNormalImpl.exist( save_slot );
      return result;
    }
  }

  private class ForSystemImpl {
    public static bool save( CSystemSaveData system_save_data ) {
      // Clears the caller's Empty flag before writing, so the object passed in is marked as
      // holding data afterward.
      system_save_data.Empty = false;
      return StorageAccessor.save( system_save_data );
    }

    public static bool load( CSystemSaveData system_save_data ) {
      bool result = StorageAccessor.load( system_save_data );
      return ( true == result && false == system_save_data.Empty );
    }

    public static bool delete() {
      var empty_data = new CSystemSaveData();
      empty_data.Empty = true;

      return StorageAccessor.save( empty_data );
    }

    public static bool exist() {
      if( false == StorageAccessor.exist() ) {
        return false;
      }

      var system_save_data = new CSystemSaveData();
      if( false == StorageAccessor.load( system_save_data ) ) {
        return false;
      }

      return false == system_save_data.Empty;
    }
  }

  public class ForNormalImpl2 {
    public static bool save( eSaveCommonProcess save_slot, CDqSaveData save_data ) {
      var result = ForNormalImpl3.save( save_slot, save_data );
      return result;
    }

    public static bool load( eSaveCommonProcess save_slot, CDqSaveData save_data ) {
      var result = ForNormalImpl3.load( save_slot, save_data );
      return result;
    }

    public static bool delete( eSaveCommonProcess save_slot ) {
      var result = ForNormalImpl3.delete( save_slot );
      return result;
    }

    public static bool exist( eSaveCommonProcess save_slot, ref CDqSaveData save_data ) {
      var result = ForNormalImpl3.exist( save_slot, ref save_data );
      return result;
    }
  }

  private class ForNormalImpl {
    public static bool save( eSaveCommonProcess save_slot, CDqSaveData save_data, CDqSaveData backup ) {
      // The primary slot is written first; if the backup write that follows fails, the primary
      // stays written and false is returned.
      if( false == ForNormalImpl2.save( save_slot, save_data ) ) {
        return false;
      }

      if( have_backup( save_slot, save_data ) ) {
        Debug.AssertMsg( ( bool )backup, "It does not exist though it needs to be backed up" );

        return ForNormalImpl2.save( eSaveCommonProcess.ClearDataBackupSlot, backup );
      }

      return true;
    }

    public static bool load( eSaveCommonProcess save_slot, CDqSaveData save_data, ref CDqSaveData backup ) {
      // Loads into temporary objects so save_data and backup are left unchanged when either read
      // fails.
      var tmp_save_data = new CDqSaveData();


      if( false == ForNormalImpl2.load( save_slot, tmp_save_data ) ) {
        return false;
      }

      if( have_backup( save_slot, tmp_save_data ) ) {
        var tmp_backup = new CDqSaveData();

        if( false == ForNormalImpl2.load( eSaveCommonProcess.ClearDataBackupSlot, tmp_backup ) ) {
          return false;
        }

        // When backup converts to false, a fresh instance is assigned so the ref parameter hands
        // one back to the caller.
        if( false == ( bool )backup ) {
          backup = new CDqSaveData();
        }
        tmp_backup.CopyTo( backup );
      }

      tmp_save_data.CopyTo( save_data );

      return true;
    }

    public static bool delete( eSaveCommonProcess save_slot ) {
      var result = ForNormalImpl2.delete( save_slot );

      if( save_slot == eSaveCommonProcess.AutoSlot ) {
        // The delete call sits left of the &&, so the backup slot is cleared even when clearing
        // AutoSlot failed; the result is true only when both succeed.
        result = ForNormalImpl2.delete( eSaveCommonProcess.ClearDataBackupSlot ) && result;
      }

      return result;
    }

    public static bool exist( eSaveCommonProcess save_slot ) {
      CDqSaveData save_data = null;
      // The instance loaded here supplies the scenario flag that have_backup reads; the backup
      // check then reloads into that same instance.
      if( false == ForNormalImpl2.exist( save_slot, ref save_data ) ) {
        return false;
      }

      if( have_backup( save_slot, save_data ) ) {
        return ForNormalImpl2.exist( eSaveCommonProcess.ClearDataBackupSlot, ref save_data );
      }

      return true;


    }

    private static bool have_backup( eSaveCommonProcess save_slot, CDqSaveData data ) {
      // Only AutoSlot carries a backup, and only when the saved scenario sets NextGameOver; any
      // other slot returns false without reading the flag.
      return ( eSaveCommonProcess.AutoSlot == save_slot ) &&
        data.Scenario.GetBitFlag( eScenarioBitFlag.NextGameOver );
    }
  }

  private class ForNormalImpl3 {
    public static bool save( eSaveCommonProcess save_slot, CDqSaveData save_data ) {
      save_data.Empty = false;
      return StorageAccessor.save( save_slot, save_data );
    }

    public static bool load( eSaveCommonProcess save_slot, CDqSaveData save_data ) {
      bool result = StorageAccessor.load( save_slot, save_data );
      return ( true == result && false == save_data.Empty );
    }

    public static bool delete( eSaveCommonProcess save_slot ) {
      var empty_data = new CDqSaveData();
      empty_data.Empty = true;

      return StorageAccessor.save( save_slot, empty_data );
    }

    public static bool exist( eSaveCommonProcess save_slot, ref CDqSaveData save_data ) {
      if( false == StorageAccessor.exist( save_slot ) ) {
        return false;
      }

      if( false == ( bool )save_data ) {
        save_data = new CDqSaveData();
      }

      if( false == StorageAccessor.load( save_slot, save_data ) ) {
        return false;
      }

      // The slot counts as existing only when the file is present, loads, and is not marked empty.
      return false == save_data.Empty;
    }
  }
}
