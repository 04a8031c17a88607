
        [:name:] :type: :identity: :null: :default: