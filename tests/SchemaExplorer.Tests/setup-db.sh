#!/bin/sh
# Starts the local PostgreSQL cluster and creates the small database the SchemaExplorer tests read.
# Run as root after `apt-get install postgresql`. The tests connect with SCHEMAEXPLORER_TEST_CONNECTION,
# whose default is the role, password and database made here, on localhost.
set -e
export PGOPTIONS='--client-min-messages=warning'
pg_ctlcluster $(pg_lsclusters -h | awk 'NR==1 { print $1 " " $2 }') start || true
admin() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q -c "$1"; }
admin "DROP DATABASE IF EXISTS schemaexplorer_test"
admin "DROP ROLE IF EXISTS schemaexplorer_test"
admin "CREATE ROLE schemaexplorer_test LOGIN PASSWORD 'explorer'"
admin "CREATE DATABASE schemaexplorer_test OWNER schemaexplorer_test"
PGPASSWORD=explorer psql -v ON_ERROR_STOP=1 -q -h localhost -U schemaexplorer_test -d schemaexplorer_test <<'SQL'
CREATE TABLE customer
(
	id serial PRIMARY KEY,
	name varchar(80) NOT NULL,
	city text
);
CREATE VIEW customer_city AS SELECT name, city FROM customer;
CREATE FUNCTION customers_in(p_city text, p_limit integer)
RETURNS TABLE (customer_id integer, customer_name varchar)
LANGUAGE sql AS $$ SELECT id, name FROM customer WHERE city = p_city LIMIT p_limit $$;
SQL
